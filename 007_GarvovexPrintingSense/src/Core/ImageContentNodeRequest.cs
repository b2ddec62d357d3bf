/*
 * Online content node request for an image. It adds the caller's call context, fixed at
 * construction, and optional image settings.
 */
using SelneTro.Common.Communication.REST.Server;

namespace Garvovex.Printing.Sense.Core
{
    public class ImageContentNodeRequest : OnlineContentNodeRequest
    {
        public ImageContentNodeRequest(ICallContext callContext, string connectionString, string objectId, FilterSettings filter) : base(connectionString, objectId, filter)
        {
            CallContext = callContext;
        }

        /// <summary>
        /// This overload chains to the first constructor, so the base receives the connection
        /// string, object id and filter before ImageSettings is assigned.
        /// </summary>
        public ImageContentNodeRequest(ICallContext callContext, string connectionString, string objectId, FilterSettings filter, ImageSettings imageSettings) : this(callContext, connectionString, objectId, filter)
        {
            ImageSettings = imageSettings;
        }

        public ImageSettings ImageSettings { get; set; }

        public ICallContext CallContext { get; }
    }
}
