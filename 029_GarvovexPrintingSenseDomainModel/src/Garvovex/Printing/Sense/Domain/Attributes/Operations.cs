/*
 * Combinable bit flags for operations; All sets the low sixteen bits.
 */
using System;

namespace Garvovex.Printing.Sense.Domain.Attributes
{
    [Flags]
    public enum Operations
    {
        None = 0x0, Add = 0x1, Update = 0x2, Delete = 0x4, Get = 0x8, GetAll = 0x10, GetCount = 0x20, All = 0xFFFF
    }
}
