using System.Diagnostics.CodeAnalysis;

namespace Garvovex.Printing.Sense.Core.Trees.Content
{
    public class ImageDocumentNode : DocumentContentNode
    {
        public ImageSettings ImageSettings { get; set; }
    }
}
