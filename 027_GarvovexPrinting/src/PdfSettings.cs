/*
 * Plain page settings: a unit of measure, width, height, resolution in dpi, and four margins.
 */
namespace Garvovex.Printing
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
