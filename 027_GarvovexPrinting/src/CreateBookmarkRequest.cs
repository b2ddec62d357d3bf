using System;

namespace Garvovex.Printing
{
    public class CreateBookmarkRequest : BookmarkRequest
    {
        /// <summary>
        /// Guid format N gives 32 hex digits with no hyphens or braces.
        /// </summary>
        public CreateBookmarkRequest() : base(Guid.NewGuid().ToString("N")) { }

        public CreateBookmarkRequest(string bookmarkId) : base(bookmarkId) { }
    }
}
