/*
 * Carries what an offline chart-to-image render needs: the snapshot data, image settings, language
 * code, theme name and caller's context, with the connection string passed to the base request.
 * CallContext is fixed at construction, while the other values stay settable.
 */
using Garvovex.Printing.Sense.Core;
using SelneTro.Common.Communication.REST.Server;

namespace Garvovex.Printing.Sense.Requests
{
    public class OfflineChartAsImageContentNodeRequest : BaseContentNodeRequest
    {
        public OfflineChartAsImageContentNodeRequest(ICallContext callContext, string connectionString,
            string snapshotData, ImageSettings imageSettings, string languageCode, string themeName)
            : base(connectionString)
        {
            this.CallContext = callContext;
            this.SnapshotData = snapshotData;
            this.ImageSettings = imageSettings;
            this.LanguageCode = languageCode;
            this.ThemeName = themeName;
        }

        public string ThemeName { get; set; }
        public ICallContext CallContext { get; private set; }
        public string SnapshotData { get; set; }
        public string LanguageCode { get; set; }
        public ImageSettings ImageSettings { get; set; }
    }
}
