/*
 * A slide item for a chart; it adds only a Ratio flag to the layout.
 */
namespace Garvovex.Printing.Sense.Core.StoryTelling
{
    public class ChartSlideItem : SlideItem
    {
        public bool Ratio { get; set; }
    }
}
