/*
 * Carries a static image source for export: the url, origin, qUrl and dataPath strings, image
 * settings, call context and visualization type. It passes an empty connection string to the base
 * request, and all its properties, CallContext included, stay settable. Its url, qUrl and dataPath
 * match the parameters that the export storages' GetImage and GetShape take.
 */
using Garvovex.Printing.Sense.Core;
using SelneTro.Common.Communication.REST.Server;

namespace Garvovex.Printing.Sense.Requests
{
    public class StaticImageContentNodeRequest : BaseContentNodeRequest
    {
        public StaticImageContentNodeRequest(ImageSettings imageSettings, ICallContext callContext, string url,
            string origin, string qUrl, string dataPath, GarvovexVizualizationType garvovexVizualizationType) : base(
            string.Empty)
        {
            this.ImageSettings = imageSettings;
            this.CallContext = callContext;
            this.Url = url;
            this.Origin = origin;
            this.QUrl = qUrl;
            this.DataPath = dataPath;
            this.GarvovexVizualizationType = garvovexVizualizationType;
        }

        public ImageSettings ImageSettings { get; set; }
        public ICallContext CallContext { get; set; }
        public GarvovexVizualizationType GarvovexVizualizationType { get; set; }
        public string Url { get; set; }
        public string Origin { get; set; }
        public string QUrl { get; set; }
        public string DataPath { get; set; }
    }
}
