/*
 * A content node for a text block. It holds the text with a floating position, a size and a
 * z-index, plus a source DPI and a target DPI, a font scale, a language code and a theme name. It
 * derives directly from ContentNode rather than SlideItemNode, so it declares its own position
 * fields.
 */
using Garvovex.Printing.Sense.Core.Trees.Content;
using Garvovex.Printing.Trees.Content;
using Garvovex.Printing.Trees;

namespace Garvovex.Printing.Sense.Core.Trees.Content.Powerpoint
{
    public class TextNode : ContentNode, IHasZIndex, IHasFloatingPosition
    {
        public string Text { get; set; }
        public int ZIndex { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public int SourceDpi { get; set; }
        public int Dpi { get; set; }

        public float FontScale { get; set; }
        public string LanguageCode { get; set; }
        public string ThemeName { get; set; }
    }
}
