/*
 * A slide item for a sheet; it adds only a Ratio flag to the inherited layout.
 */
namespace Garvovex.Printing.Sense.Core.StoryTelling
{
    public class SheetSlideItem : SlideItem
    {
        public bool Ratio { get; set; }
    }
}
