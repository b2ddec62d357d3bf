/*
 * Logical thread context exposing its own properties and named context stacks.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelneTro.Logging
{
    public interface ILogicalThreadContext
    {
        ILogicalThreadContextProperties Properties { get; }
        IThreadContextStacks Stacks { get; }
    }
}
