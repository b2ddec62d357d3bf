/*
 * Carries a server-pushed message to event handlers, exposing both the Response wrapper and its
 * raw JSON object.
 */
using System;
using Newtonsoft.Json.Linq;

namespace SelneTro.JsonRpc
{
    public class PushMessageEventArgs : EventArgs
    {
        protected internal PushMessageEventArgs(Response response)
        {
            Response = response;
            Message = response.Json;
        }

        public JObject Message { get; private set; }
        public Response Response { get; private set; }
    }
}
