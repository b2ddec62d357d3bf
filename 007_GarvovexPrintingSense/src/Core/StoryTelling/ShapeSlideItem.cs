/*
 * A slide item holding a shape Path, a CSS color and a Ratio flag.
 */
namespace Garvovex.Printing.Sense.Core.StoryTelling
{
    public class ShapeSlideItem : SlideItem
    {
        public string Path { get; set; }

        public string CssColor { get; set; }

        public bool Ratio { get; set; }
    }
}
