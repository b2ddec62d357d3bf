/*
 * Wraps an engine story and exposes the underlying story object to callers.
 */
using SelneTro.Client.Storytelling;

namespace Garvovex.Printing.Sense.Connection
{
    class Story : BaseObject
    {
        readonly IStory _story;

        public Story(Connection connection, IStory story) : base(connection)
        {
            _story = story;
        }

        public IStory SourceObject => _story;
    }
}
