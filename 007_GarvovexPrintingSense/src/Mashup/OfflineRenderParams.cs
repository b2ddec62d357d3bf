/*
 * Carries the inputs for rendering an image from snapshot data, with sizes and DPI in integers and
 * the timeout in milliseconds.
 */
using Garvovex.Printing.Sense.Core;
using SelneTro.Common.Communication.REST.Server;

namespace Garvovex.Printing.Sense.Mashup
{
    public class OfflineRenderParams
    {
        public ICallContext CallContext;
        public string SnapshotData;
        public int Dpi;
        public int Width;
        public int Height;
        public ImageType ImageType;
        public string LanguageCode;
        public bool TransparentBackground;
        public string ThemeName;
        public int TimeoutMsec;
    }
}
