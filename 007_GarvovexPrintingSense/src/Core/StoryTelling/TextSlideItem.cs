/*
 * A slide item carrying text, a CSS color, and whether that text is a title or a paragraph.
 */
namespace Garvovex.Printing.Sense.Core.StoryTelling
{
    public class TextSlideItem : SlideItem
    {
        public string Text { get; set; }

        public string CssColor { get; set; }

        public TextType Type { get; set; }

        public enum TextType
        {
            Title,
            Paragraph
        }
    }
}
