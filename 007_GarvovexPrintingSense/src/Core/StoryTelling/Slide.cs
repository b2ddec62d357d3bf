/*
 * Groups slide items under an Id; Items returns the owned list itself, so callers add items
 * through it.
 */
using System.Collections.Generic;

namespace Garvovex.Printing.Sense.Core.StoryTelling
{
    public class Slide
    {
        private readonly List<SlideItem> _items = new List<SlideItem>();

        public IList<SlideItem> Items { get { return _items; } }
        public string Id { get; set; }
    }
}
