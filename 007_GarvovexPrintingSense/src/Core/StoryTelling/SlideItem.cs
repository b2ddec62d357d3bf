/*
 * Base for the slide items: an object id plus layout, meaning a left and top position, a width and
 * height, and a z-index.
 */
namespace Garvovex.Printing.Sense.Core.StoryTelling
{
    /// <summary>
    /// Class SlideItem.
    /// </summary>
    public abstract class SlideItem
    {
        public string ObjectId { get; set; }

        #region Layout

        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public int ZIndex { get; set; }

        #endregion
    }
}
