/*
 * Answers whether a font family is available to System.Drawing, and what name Aspose gives it.
 * Installation is tested by creating an 8 point Font in regular, bold or italic style and checking
 * its name against the requested one. Any exception counts as not found.
 */
using Aspose.Pdf.Text;
using System.Drawing;

namespace Garvovex.Printing.Sense.Core.Util
{
    public class FontHelper
    {
        public bool IsFontInstalled(string fontName)
        {
            return IsFontFoundByDotNet(fontName, FontStyle.Regular) ||
                   IsFontFoundByDotNet(fontName, FontStyle.Bold) ||
                   IsFontFoundByDotNet(fontName, FontStyle.Italic);
        }

        public bool IsFontFoundByDotNet(string fontName, FontStyle style)
        {
            bool isFontInstalled = false;
            try
            {
                using (var font = new Font(fontName, 8.0f, style))
                {
                    // Either the resolved name or the original name may match, ignoring case; a
                    // font created under another family name counts as not installed.
                    isFontInstalled = string.Compare(fontName, font.Name, System.StringComparison.InvariantCultureIgnoreCase) == 0
                                 || string.Compare(fontName, font.OriginalFontName, System.StringComparison.InvariantCultureIgnoreCase) == 0;
                }
            }
            catch
            { }

            return isFontInstalled;
        }

        public bool TryGetAsposeFontName(string fontName, FontStyles style, out string asposeFontName)
        {
            try
            {
                // Any exception from the repository lookup turns into false with a null name.
                asposeFontName = FontRepository.FindFont(fontName, style, true).FontName;
                return true;
            }
            catch (System.Exception)
            {
                asposeFontName = null;
                return false;
            }
        }
    }
}
