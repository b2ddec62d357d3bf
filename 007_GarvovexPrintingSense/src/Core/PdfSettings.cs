/*
 * Plain holder of PDF page size, resolution, four margins and a unit of measure, with no logic of
 * its own.
 */
using Aspose.Pdf.Text;

namespace Garvovex.Printing.Sense.Core
{
    public class PdfSettings
    {
        public UnitOfMeasure UnitOfMeasure { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public int Dpi { get; set; }
        public float MarginRight { get; set; }
        public float MarginLeft { get; set; }
        public float MarginTop { get; set; }
        public float MarginBottom { get; set; }
    }
}
