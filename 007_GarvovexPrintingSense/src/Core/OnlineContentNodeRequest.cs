/*
 * Base for content node requests tied to an object id and filter. It requires an object id, gives
 * each request a fresh id and replaces a missing filter with empty settings.
 */
using System;

namespace Garvovex.Printing.Sense.Core
{
    public abstract class OnlineContentNodeRequest : BaseContentNodeRequest
    {
        protected OnlineContentNodeRequest(string connectionString, string objectId, FilterSettings filter)
            : base(connectionString)
        {
            if (objectId == null)
            {
                throw new ArgumentNullException("objectId");
            }

            RequestId = Guid.NewGuid();
            ObjectId = objectId;
            // Empty settings let the resolver read the filter's variables and fields without a
            // null check.
            Filter = filter ?? new FilterSettings();
            EmptyStrategy = ContentNodeEmptyStrategy.ReturnDefault;
            Priority = 50;
        }

        public string ObjectId { get; set; }
        public FilterSettings Filter { get; set; }
    }
}
