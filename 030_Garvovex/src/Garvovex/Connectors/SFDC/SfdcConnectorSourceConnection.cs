/*
 * Connection object that validates Salesforce connection settings, configures one shared
 * SfdcHelper and logs in. Connect checks credentials and proxy settings, range-checks the numeric
 * settings for the chosen mode, resolves the effective mode, sets proxy and mode flags on the
 * helper, logs in, then exposes the helper as NativeConnection and copies the size settings onto
 * it. TestConnect runs the same path in test mode, turns failures into user-facing messages, and
 * always closes afterward. Close only drops the reference and flag; the helper itself lives as
 * long as this object.
 */
namespace Garvovex.Connectors.SFDC
{
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using System.Net;

    using Garvovex.Connectors.SDK.Common;
    using Garvovex.Connectors.SDK.Common.DataContracts;
    using Garvovex.Connectors.SDK.Common.Exceptions;
    using Garvovex.Connectors.SDK.Common.Factories;
    using Garvovex.Connectors.SDK.Common.Metadata;
    using Garvovex.Connectors.SDK.Common.OAuth;
    using Garvovex.Connectors.SDK.Common.Services;
    using Garvovex.Connectors.SDK.Common.Source;
    using Garvovex.Connectors.SFDC.Core;
    using Garvovex.Connectors.SFDC.Logging;

    using GarvovexView.Qvx.QvxLibrary;

    public class SfdcConnectorSourceConnection : ISourceConnection, IDisposable
    {
        /// <summary>
        /// Matched as a substring of WebException messages to tell rejected credentials apart from
        /// other login failures.
        /// </summary>
        private const string LoginErrorString = "INVALID_LOGIN";

        private readonly IConnectionPropertiesFactory connectionPropertiesFactory;

        private readonly ISourceMetadataService sourceMetadataService;

        private readonly IOAuthHelper _oauthService;

        /// <summary>
        /// Created once in the constructor and reused by every Connect, so settings applied by one
        /// Connect remain on it for the next.
        /// </summary>
        private readonly SfdcHelper helper;

        /// <summary>
        /// Null until a login succeeds and reset to null by Close.
        /// </summary>
        private object connection;

        public SfdcConnectorSourceConnection(IConnectionPropertiesFactory connectionPropertiesFactory, ISourceMetadataService sourceMetadataService, IConnectionProperties connectionProperties, IOAuthHelper oauthService)
        {
            this.connectionPropertiesFactory = connectionPropertiesFactory;
            this.sourceMetadataService = sourceMetadataService;
            this._oauthService = oauthService;
            this.ConnectionProperties = connectionProperties;
            // The cast requires the properties to be SFDCConnectionProperties; any other
            // implementation throws InvalidCastException here.
            this.helper = new SfdcHelper((DataContracts.SFDCConnectionProperties)this.ConnectionProperties, this._oauthService);
        }

        public object NativeConnection
        {
            get
            {
                return this.connection;
            }
        }

        public IConnectionProperties ConnectionProperties { get; private set; }

        public bool IsConnected { get; private set; }

        /// <summary>
        /// Returns true only if test-mode Connect completes, including its final DescribeGlobal;
        /// every exception yields false with a message, and detailMessage is left empty.
        /// </summary>
        public bool TestConnect(EngineCallContext callContext, out string message, out string detailMessage, string connectionName = null, string connectionId = null)
        {
            bool connected = false;

            message = string.Empty;
            detailMessage = string.Empty;

            try
            {
                this.Connect(true);
                connected = true;
            }
            catch (WebException ex)
            {
                // The innermost exception's text is the default message; the switch below replaces
                // it only for recognised network failures.
                message = ex.GetBaseException().Message;

                switch (ex.Status)
                {
                    case WebExceptionStatus.NameResolutionFailure:
                        message = this.GetUrlConnectionErrorMessage(message);
                        break;
                    case WebExceptionStatus.ProtocolError:
                        var response = ex.Response as HttpWebResponse;
                        // A protocol error with no HTTP response is treated as 501, which matches
                        // neither check below and keeps the base message.
                        int statusCode = (response == null) ? 501 : (int)response.StatusCode;
                        // 403 is reported as a URL or proxy problem, 407 as a proxy failure.
                        if (statusCode == 403)
                        {
                            message = this.GetUrlConnectionErrorMessage(message);
                        }

                        if (statusCode == 407)
                        {
                            message = LocalizationResources.Connection_ProxyResolutionFaild;
                        }

                        break;
                    case WebExceptionStatus.ProxyNameResolutionFailure:
                        message = LocalizationResources.Connection_ProxyResolutionFaild;
                        break;
                }
            }
            catch (InvalidOperationException ex)
            {
                // Invalid operations are mapped through the same URL/proxy message selection and
                // logged, unlike web errors.
                message = this.GetUrlConnectionErrorMessage(ex.GetBaseException().Message);
                SFDCLogger.Error(message, callContext, ex);
            }
            catch (Exception ex)
            {
                message = ex.GetBaseException().Message;
                SFDCLogger.Error(message, callContext, ex);
            }
            finally
            {
                // Runs on success too, so a test connection never leaves IsConnected true.
                this.Close();
            }

            return connected;
        }

        /// <summary>
        /// Chooses a message from which of url and ProxyHost are set: both gives a generic failure,
        /// only url a wrong-URL message, only ProxyHost a proxy message, neither the detailed
        /// message passed in.
        /// </summary>
        private string GetUrlConnectionErrorMessage(string detailedMessage)
        {
            var urlProperty = this.ConnectionProperties.GetConnectionProperty("url");
            string url = urlProperty == null ? string.Empty : urlProperty.Value;

            var proxyProperty = this.ConnectionProperties.GetConnectionProperty("ProxyHost");
            string proxyHost = proxyProperty == null ? string.Empty : proxyProperty.Value;

            if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(proxyHost))
            {
                return LocalizationResources.Connection_FailedGenericError;
            }

            if (!string.IsNullOrEmpty(url))
            {
                return LocalizationResources.Connection_WrongUrl;
            }

            if (!string.IsNullOrEmpty(proxyHost))
            {
                return LocalizationResources.Connection_ProxyResolutionFaild;
            }

            return detailedMessage;
        }

        public void Connect(EngineCallContext callContext)
        {
            // Full connect, so credential errors use the combined message and no DescribeGlobal is
            // made.
            this.Connect(false);
        }

        private void Connect(bool testConnectOnly)
        {
            // May rewrite SFDCEnvironment and ApiVersion in the properties when an explicit URL is
            // set.
            LoginParameters loginParams = new LoginParameters((DataContracts.SFDCConnectionProperties)this.ConnectionProperties);
            ProxySettings proxySettings = new ProxySettings(this.ConnectionProperties);

            var timeoutProperty = this.ConnectionProperties.GetConnectionProperty("timeout");
            // These four properties must exist, since Value is read without a null check; timeout
            // is dereferenced only in the non-BULK checks.
            var modeProperty = this.ConnectionProperties.GetConnectionProperty("mode").Value;
            var batchSizeProperty = this.ConnectionProperties.GetConnectionProperty("batchSize").Value;
            var chunkSizeProperty = this.ConnectionProperties.GetConnectionProperty("chunkSize").Value;
            var threadCountProperty = this.ConnectionProperties.GetConnectionProperty("threadCount").Value;

            try
            {
                // Credentials are checked only for user/password authentication; other
                // authenticators go straight to proxy validation.
                if (((DataContracts.SFDCConnectionProperties)this.ConnectionProperties).Authenticator == DataContracts.AuthenticationMode.UserPass)
                {
                    loginParams.Validate(testConnectOnly);
                }

                proxySettings.Validate();
            }
            catch (Exception ex)
            {
                // Any credential or proxy validation failure is reported as an invalid connection
                // string.
                throw InvalidConnectAndSelectException.Wrap(ex, InvalidConnectAndSelectReason.InvalidConnectionString);
            }

            #region Property validation

            int number; // just for validation purposes
            // Non-BULK modes check batch size 1–2000 and timeout 1–2147483; BULK checks chunk size
            // 1–250000 and thread count 1–10. E.g. batchSize "2500" outside BULK fails here, while
            // the same value in BULK is not checked.
            if (modeProperty != "BULK")
            {
                if (!int.TryParse(batchSizeProperty, out number) || number < 1 || number > 2000)
                {
                    throw InvalidConnectAndSelectException.Wrap(
                        new Exception(string.Format(LocalizationResources.parameter_must_be_in_range, "Batch size", 1, 2000)),
                        InvalidConnectAndSelectReason.InvalidConnectionString);
                }

                if (!int.TryParse(timeoutProperty.Value, out number) || number < 1 || number > 2147483)
                {
                    throw InvalidConnectAndSelectException.Wrap(
                        new Exception(string.Format(LocalizationResources.parameter_must_be_in_range, "Timeout", 1, 2147483)),
                        InvalidConnectAndSelectReason.InvalidConnectionString);
                }
            }
            else
            {
                if (!int.TryParse(chunkSizeProperty, out number) || number < 1 || number > 250000)
                {
                    throw InvalidConnectAndSelectException.Wrap(
                        new Exception(string.Format(LocalizationResources.parameter_must_be_in_range, "Chunk size", 1, 250000)),
                        InvalidConnectAndSelectReason.InvalidConnectionString);
                }

                if (!int.TryParse(threadCountProperty, out number) || number < 1 || number > 10)
                {
                    throw InvalidConnectAndSelectException.Wrap(
                        new Exception(string.Format(LocalizationResources.parameter_must_be_in_range, "Number of threads", 1, 10)),
                        InvalidConnectAndSelectReason.InvalidConnectionString);
                }
            }
            #endregion

            // Find mode 
            if (modeProperty != "BULK")
            {
                // Outside BULK, the mode becomes the soapOption nested under the mode radio
                // property when present; mode must be a RadioOptionsProperty here, since its
                // options are read without a null check.
                var modeRadioProperty = this.ConnectionProperties.GetConnectionProperty("mode") as RadioOptionsProperty;
                var modePropValue = this.GetRadioOptionProperty(modeRadioProperty, "soapOption");
                if (modePropValue != null)
                {
                    modeProperty = modePropValue.Value;
                }
            }

            // Case-insensitive, so any casing of "BULK" in the resolved mode turns bulk mode on.
            bool isBulkMode = string.Equals(modeProperty, "BULK", StringComparison.InvariantCultureIgnoreCase);
            bool isBatchChunkMode = false;
            if (isBulkMode)
            {
                var pkChunk = this.ConnectionProperties.GetConnectionProperty("pkChunking").Value;
                // PK chunking is read only in bulk mode and is on only for the exact strings
                // "true" or "1".
                isBatchChunkMode = pkChunk == "true" || pkChunk == "1";
            }

            // Proxy and mode flags are set before Login, while sizes and Mode are assigned only
            // after login succeeds.
            this.helper.ProxySettings = proxySettings;
            this.helper.IsBulkMode = isBulkMode;
            this.helper.IsBulkChunkMode = isBatchChunkMode;

            try
            {
                // The security token is appended to the password, as Salesforce SOAP login takes
                // them as one string.
                this.helper.Login(loginParams.UserId, loginParams.Password + loginParams.Token, loginParams.Url);
            }
            catch (WebException ex)
            {
                // Only web errors containing INVALID_LOGIN become InvalidCredentials; others
                // propagate unchanged to TestConnect's handler.
                if (ex.Message.Contains(LoginErrorString))
                {
                    throw InvalidConnectAndSelectException.Wrap(ex, InvalidConnectAndSelectReason.InvalidCredentials);
                }

                throw;
            }

            // Set only after a successful login, so NativeConnection stays null when login fails.
            this.connection = this.helper;

            this.helper.BatchSize = batchSizeProperty;
            this.helper.ChunkSize = chunkSizeProperty;
            this.helper.ThreadCount = threadCountProperty;
            this.helper.Mode = modeProperty;

            this.IsConnected = true;

            // In test mode a describe call checks the session works beyond login; if it throws,
            // IsConnected is already true, but TestConnect's finally resets it.
            if (testConnectOnly)
            {
                this.helper.DescribeGlobal();
            }
        }


        private Property GetRadioOptionProperty(RadioOptionsProperty property, string name)
        {
            // Searches the properties of every option in the radio group and returns the first
            // with the given name, or null.
            return property.OptionsList.Options.SelectMany(op => op.Properties).FirstOrDefault(opp => opp.Name == name);
        }

        /// <summary>
        /// Clears state only when a connection is held; the helper is not logged out or disposed.
        /// </summary>
        public void Close()
        {
            if (this.connection != null)
            {
                this.connection = null;
                this.IsConnected = false;
            }
        }

        public void Dispose()
        {
            this.Close();
        }

        public string GetConnectionString()
        {
            // Built from the properties and OAuth service alone, so it does not depend on being
            // connected.
            return SfdcHelper.GetSfdcConnectionString((DataContracts.SFDCConnectionProperties)this.ConnectionProperties, this._oauthService);
        }
    }
}
