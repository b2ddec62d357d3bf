/*
 * Describes a story by id, title and description; Slides returns the owned list, so slides are
 * added through it and cannot be replaced.
 */
using System.Collections.Generic;

namespace Garvovex.Printing.Sense.Core.StoryTelling
{
    public class Story
    {
        private readonly List<Slide> _slides = new List<Slide>();

        public string Id { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public IList<Slide> Slides { get { return _slides; } }
    }
}
