/*
 * Carries the inputs for rendering a live chart as an image: the app identifier, the Id and Type
 * values, the JsOpts text, image settings and engine URL, with the connection string handed to the
 * base request. CallContext cannot change after construction, while every other value stays
 * settable.
 */
using Garvovex.Printing.Sense.Core;
using SelneTro.Common.Communication.REST.Server;

namespace Garvovex.Printing.Sense.Requests
{
    public class OnlineChartAsImageContentNodeRequest : BaseContentNodeRequest
    {
        public OnlineChartAsImageContentNodeRequest(ICallContext callContext, string connectionString, string appId,
            string id, string type,
            string jsOpts, ImageSettings imageSettings, string engineUrl)
            : base(connectionString)
        {
            this.CallContext = callContext;
            this.Id = id;
            this.AppId = appId;
            this.Type = type;
            this.JsOpts = jsOpts;
            this.ImageSettings = imageSettings;
            this.EngineUrl = engineUrl;
        }

        public ICallContext CallContext { get; private set; }
        public string Id { get; set; }
        public string Type { get; set; }
        public string JsOpts { get; set; }
        public string AppId { get; set; }
        public string EngineUrl { get; set; }
        public ImageSettings ImageSettings { get; set; }
    }
}
