/*
 * Base filter request holding the bookmark id that every subclass must pass to its constructor.
 */
using System;

namespace Garvovex.Printing.Sense.Core
{
    public abstract class BookmarkRequest : IFilterRequest
    {
        protected BookmarkRequest(Guid bookmarkId)
        {
            BookmarkId = bookmarkId;
        }
        public Guid BookmarkId { get; set; }
    }

}
