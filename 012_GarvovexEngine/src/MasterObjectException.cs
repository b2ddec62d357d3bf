/*
 * Plain exception that carries only a message and adds no fields.
 */
using System;

namespace Garvovex.Engine
{
    public class MasterObjectException : Exception
    {
        public MasterObjectException(string msg) : base(msg)
        {
        }
    }
}
