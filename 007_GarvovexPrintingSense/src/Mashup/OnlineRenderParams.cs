/*
 * Carries the inputs for rendering an item, identified by Id and Type within an app, including
 * zoom, session lifetime in seconds, timeout in milliseconds, JavaScript options and the engine
 * URL.
 */
using System;
using Garvovex.Printing.Sense.Core;
using SelneTro.Common.Communication.REST.Server;

namespace Garvovex.Printing.Sense.Mashup
{
    public class OnlineRenderParams
    {
        public ICallContext CallContext;

        public string AppId { get; set; }
        public string Identity { get; set; }
        public string Id { get; set; }
        public string Type { get; set; }
        public int Dpi;
        public float Zoom;
        public int Width;
        public int Height;
        public ImageType ImageType;

        public int SessionTTLSecs;
        public int TimeoutMsec;
        public string JsOpts { get; set; }

        public string EngineUrl;
    }
}
