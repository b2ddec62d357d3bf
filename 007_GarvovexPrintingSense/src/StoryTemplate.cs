/*
 * Wraps a Story as a Template and exposes it through Source, which the constructor sets from its
 * story argument.
 */
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Trees.Template;
using Garvovex.Printing.Sense.Core.StoryTelling;

namespace Garvovex.Printing.Sense
{
    public class StoryTemplate : Template
    {
        public StoryTemplate(Story story, string connectionAlias, int width, int height, int dpi)
        {
            Source = story;
        }

        public Story Source { get; set; }

    }
}
