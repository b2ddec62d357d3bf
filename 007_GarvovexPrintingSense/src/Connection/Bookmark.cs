/*
 * Wraps an engine bookmark together with the connection that handed it out.
 */
using SelneTro.Client;
using IBookmark = SelneTro.Client.IBookmark;

namespace Garvovex.Printing.Sense.Connection
{
    class Bookmark : BaseObject
    {
        readonly IBookmark _bookmark;

        public Bookmark(Connection connection, IBookmark bookmark) : base(connection)
        {
            _bookmark = bookmark;
        }
    }
}
