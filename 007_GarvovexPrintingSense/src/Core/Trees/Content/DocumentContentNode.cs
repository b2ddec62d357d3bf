/*
 * Abstract base for document roots; Tree.Root is typed to it.
 */
using System.Diagnostics.CodeAnalysis;
using Garvovex.Printing.Trees.Content;

namespace Garvovex.Printing.Sense.Core.Trees.Content
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public abstract class DocumentContentNode : ContentNode
    {
    }
}
