using System;
using System.Net;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using GarvovexView.Qvx.QvxLibrary;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Metadata;
using Newtonsoft.Json.Linq;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace Garvovex.Connectors.WebPackage.Wsp.StorageProviders
{

    /// <summary>
    /// Error helpers shared by the storage providers.
    /// </summary>
    public static class GeneralHelpers
    {
        public static readonly string MetadataNotFound = "Not found";

        /// <summary>
        /// The isSelectFileUi flag is ignored, so both callers get an identical message that they
        /// can compare against MetadataNotFound.
        /// </summary>
        public static void ThrowNotFoundException(bool isSelectFileUi)
        {
            // throws ALWAYS the same error message, so the user can use the same check to know that it is the same error of select file and data load editor
            throw new QwcException(MetadataNotFound);
        }

        /// <summary>
        /// Fallback error mapping, used by OneDrive. HTTP 404 becomes the shared not-found error, a
        /// non-empty response body is shown to the user, and anything else is rethrown. It always
        /// throws.
        /// </summary>
        public static void ThrowDefaultException(this Exception ex, string path, bool isSelectFileUi = false)
        {
            var wex = WebExceptionDetails.FindAndParseWebException(ex);
            if (wex != null && wex.HttpStatusCode == HttpStatusCode.NotFound)
            {
                ThrowNotFoundException(isSelectFileUi);
            }

            if (wex != null && !string.IsNullOrEmpty(wex.ResponseBody))
            {
                throw new UserNotificationException(wex.ResponseBody, ex);
            }

            throw ex;
        }
    }
}
