/*
 * Prints plain text on a printer chosen in a print dialog, spreading it over as many pages as it
 * needs. Print keeps the text and font in fields because the PrintPage handler reads and consumes
 * them one page at a time.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;

namespace Garvovex.Burn.UI.Common.Logic
{
    [Export(typeof(IPrinterManager))]
    public class PrinterManager:IPrinterManager
    {
        private string _stringToPrint;
        private Font _font;

        public void Print(string stringToPrint)
        {
            var printDialog = new PrintDialog();
            // Cancelling the dialog ends the call before anything is printed.
            if (printDialog.ShowDialog() != DialogResult.OK) return;

            _stringToPrint = stringToPrint;
            var printDocument = new System.Drawing.Printing.PrintDocument()
            {
                PrinterSettings = printDialog.PrinterSettings,
                DocumentName = "Name",
                
            };
            _font = new Font("Arial", 9);

            printDocument.PrintPage += printDocument_PrintPage;
            printDocument.Print();
        }

        private void printDocument_PrintPage(object sender,
            System.Drawing.Printing.PrintPageEventArgs e)
        {
            int chars;
            int lines;
            // chars receives the number of characters that fit inside the page margins with this
            // font.
            e.Graphics.MeasureString(_stringToPrint, _font, e.MarginBounds.Size, StringFormat.GenericTypographic, out chars, out lines);
            e.Graphics.DrawString(_stringToPrint, _font,
                Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);

            // Removes what this page drew; for example, 5000 characters with 3200 fitting leaves
            // 1800 for the next page, and HasMorePages becomes false once nothing remains.
            _stringToPrint = _stringToPrint.Substring(chars);
            e.HasMorePages = _stringToPrint.Length > 0;
        }
    }
}
