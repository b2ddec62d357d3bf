/*
 * Error for field data that can't be read, such as an unknown attribute or an invalid chunk size.
 */
using System;

namespace Garvovex.QvwLibrary
{
    internal class QvwException : Exception
    {
        public QvwException(string text)
          : base(text)
        {
        }
    }
}
