/*
 * A document root for PDF output, carrying its PDF settings.
 */
using Garvovex.Printing.Trees.Content;

namespace Garvovex.Printing.Sense.Core.Trees.Content.Pdf
{
    public class PdfDocumentNode : DocumentContentNode
    {
        public PdfSettings PdfSettings { get; set; }
    }
}
