/*
 * A document root for image output, carrying its image settings.
 */
using System.Diagnostics.CodeAnalysis;
using Garvovex.Printing.Trees.Content;

namespace Garvovex.Printing.Sense.Core.Trees.Content
{
    public class ImageDocumentNode : DocumentContentNode
    {
        public ImageSettings ImageSettings { get; set; }
    }
}
