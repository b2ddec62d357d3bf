/*
 * Three bookmark filter requests that differ only in type. Each passes its bookmark id to the
 * shared base, and only creation can make up an id of its own.
 */
using System;

namespace Garvovex.Printing.Sense.Core
{
    public class CreateBookmarkRequest : BookmarkRequest
    {
        /// <summary>
        /// The parameterless form draws a new random Guid, so each call gets a bookmark id of its
        /// own.
        /// </summary>
        public CreateBookmarkRequest() : base(Guid.NewGuid())
        {
        }

        public CreateBookmarkRequest(Guid bookmarkId) : base(bookmarkId)
        {
        }
    }

    public class ApplyBookmarkRequest : BookmarkRequest
    {
        public ApplyBookmarkRequest(Guid bookmarkId) : base(bookmarkId)
        {
        }
    }

    public class DeleteBookmarkRequest : BookmarkRequest
    {
        public DeleteBookmarkRequest(Guid bookmarkId) : base(bookmarkId)
        {
        }
    }
}
