/*
 * Per-thread context exposing properties and named context stacks.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelneTro.Logging
{
    public interface IThreadContext
    {
        IThreadContextProperties Properties { get; }
        IThreadContextStacks Stacks { get; }
    }
}
