using System.Diagnostics.CodeAnalysis;

namespace Garvovex.Printing.Sense.Core.Trees.Content
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public abstract class DocumentContentNode : ContentNode
    {
    }
}
