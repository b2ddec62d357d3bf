/*
 * A slide item holding an image Path and a Ratio flag.
 */
namespace Garvovex.Printing.Sense.Core.StoryTelling
{
    public class ImageSlideItem : SlideItem
    {
        public string Path { get; set; }

        public bool Ratio { get; set; }
    }
}
