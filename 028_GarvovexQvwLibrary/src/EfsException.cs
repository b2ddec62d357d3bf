/*
 * Error thrown for short reads, files that are too short and out-of-range table-of-contents
 * offsets.
 */
using System;

namespace Garvovex.QvwLibrary
{
    public class EfsException : Exception
    {
        public EfsException(string text)
          : base(text)
        {
        }
    }
}
