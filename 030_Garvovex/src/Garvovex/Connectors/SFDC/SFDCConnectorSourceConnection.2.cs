/*
 * Opens, tests and closes a login session through SfdcHelper, using values read from the
 * connection properties. Connect validates the login and proxy settings and the numeric limits for
 * the chosen mode, then logs in. After login it exposes the helper as NativeConnection and copies
 * the batch, chunk, thread and mode settings onto it. TestConnect runs the same path plus one
 * extra call, turns failures into user-facing messages and closes afterwards.
 */
using System;
using System.Net;

using Garvovex.Connectors.Common;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Factories;
using Garvovex.Connectors.Common.Metadata;
using Garvovex.Connectors.Common.Services;
using Garvovex.Connectors.Common.Source;
using Garvovex.Connectors.SFDC.Core;

using log4net;

namespace Garvovex.Connectors.SFDC
{
    public class SFDCConnectorSourceConnection : ISourceConnection
    {
        private readonly IConnectionPropertiesFactory connectionPropertiesFactory;

        private readonly ISourceMetadataService sourceMetadataService;

    	/// <summary>
    	/// Created once per instance and reused by every Connect. Close clears only the connection
    	/// reference, not this helper.
    	/// </summary>
    	private readonly SfdcHelper helper;

        /// <summary>
        /// Holds the helper after a successful login. It is null before that and after Close.
        /// </summary>
        private object connection;

        private readonly ILog _log = LoggingService.GetLog();

        public SFDCConnectorSourceConnection(
            IConnectionPropertiesFactory connectionPropertiesFactory,
            ISourceMetadataService sourceMetadataService,
            IConnectionProperties connectionProperties)
        {
            this.connectionPropertiesFactory = connectionPropertiesFactory;

            this.sourceMetadataService = sourceMetadataService;

            ConnectionProperties = connectionProperties;

			helper = new SfdcHelper();
		}

        public object NativeConnection
        {
            get { return connection; }
        }

        public IConnectionProperties ConnectionProperties { get; private set; }

        public bool IsConnected { get; private set; }

        /// <summary>
        /// Returns true only when Connect(true) completes, including DescribeGlobal. detailMessage
        /// is filled only for exceptions other than WebException and InvalidOperationException. The
        /// finally Close also runs on success, so a test always leaves the instance disconnected.
        /// </summary>
        public bool TestConnect(out string message, out string detailMessage)
        {
            var result = false;

            message = string.Empty;

            detailMessage = string.Empty;

            try
            {
                Connect(true);

                result = true;
            }
            catch (WebException ex)
            {
                _log.Error(ex.ToString());

                message = ex.GetBaseException().Message;

                // Name-resolution failures and 403 responses get a message based on whether url
                // and ProxyHost are set. Proxy failures and 407 responses get the proxy message.
                // Other statuses keep the base exception text.
                switch (ex.Status)
                {
                    case WebExceptionStatus.NameResolutionFailure:
                        message = GetUrlConnectionErrorMessage(message);
                        break;
                    case WebExceptionStatus.ProtocolError:
                        var resp = ex.Response as HttpWebResponse;
                        // A protocol error without an HttpWebResponse maps to NotImplemented,
                        // which matches neither check below, so the base message stays.
                        var status = resp == null ? HttpStatusCode.NotImplemented : resp.StatusCode;
                        if (status == HttpStatusCode.Forbidden)
                        {
                            message = GetUrlConnectionErrorMessage(message);
                        }
                        if (status == HttpStatusCode.ProxyAuthenticationRequired)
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
                _log.Error(ex.ToString());

                message = GetUrlConnectionErrorMessage(ex.GetBaseException().Message);
            }
            catch(Exception ex)
            {
                _log.Error(ex);

                message = ex.GetBaseException().Message;

                detailMessage = ex.GetBaseException().Message;
            }
            finally
            {
                Close();
            }

            return result;
        }

        /// <summary>
        /// Both url and ProxyHost non-empty gives the generic failure. Only url gives the wrong-URL
        /// text, and only ProxyHost gives the proxy text. Neither falls back to detailedMessage. A
        /// missing property counts as empty.
        /// </summary>
        private string GetUrlConnectionErrorMessage(string detailedMessage)
        {
            var url = ConnectionProperties.GetConnectionProperty("url")?.Value ?? "";
            var proxyHost = ConnectionProperties.GetConnectionProperty("ProxyHost")?.Value ?? "";
            if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(proxyHost))
                return LocalizationResources.Connection_FailedGenericError;
            if (!string.IsNullOrEmpty(url))
                return LocalizationResources.Connection_WrongUrl;
            if (!string.IsNullOrEmpty(proxyHost))
                return LocalizationResources.Connection_ProxyResolutionFaild;
            return detailedMessage;
        }

        public void Connect()
        {
            Connect(false);
        }

        /// <summary>
        /// With testConnectOnly, DescribeGlobal runs after login, so a test also fails if that call
        /// throws.
        /// </summary>
        private void Connect(bool testConnectOnly)
		{
			var loginParams = new LoginParametrs(ConnectionProperties);
			var proxySettings = new ProxySettings(ConnectionProperties);
			var timeoutProperty = ConnectionProperties.GetConnectionProperty("timeout");
			// mode, batchSize, chunkSize and threadCount must be present, because their Value is
			// read directly. timeout is used only outside BULK.
			var mode = ConnectionProperties.GetConnectionProperty("mode").Value;
			var batchSize = ConnectionProperties.GetConnectionProperty("batchSize").Value;
			var chunkSize = ConnectionProperties.GetConnectionProperty("chunkSize").Value;
			var threadCount = ConnectionProperties.GetConnectionProperty("threadCount").Value;
			
			loginParams.Validate();
			proxySettings.Validate();

            int n;
            // This comparison is case-sensitive. Exactly "BULK" checks chunk size (1 to 250000)
            // and thread count (1 to 10). Any other value checks batch size (1 to 2000) and
            // timeout (1 to 2147483). For example, batchSize "2500" throws before any login.
            if (mode != "BULK")
            {
                if (!int.TryParse(batchSize, out n) || n < 1 || n > 2000)
                {
                    throw new Exception(string.Format(LocalizationResources.parameter_must_be_in_range, "Batch size", 1, 2000));
                }
                if (!int.TryParse(timeoutProperty.Value, out n) || n < 1 || n > 2147483)
                {
                    throw new Exception(string.Format(LocalizationResources.parameter_must_be_in_range, "Timeout", 1, 2147483));
                }
            }
            else
            {
                if (!int.TryParse(chunkSize, out n) || n < 1 || n > 250000)
                {
                    throw new Exception(string.Format(LocalizationResources.parameter_must_be_in_range, "Chunk size", 1, 250000));
                }
                if (!int.TryParse(threadCount, out n) || n < 1 || n > 10)
                {
                    throw new Exception(string.Format(LocalizationResources.parameter_must_be_in_range, "Number of threads", 1, 10));
                }
            }
			// Outside BULK, a present soapOption replaces mode, and isBulkMode tests that value
			// case-insensitively. For example, soapOption "bulk" yields bulk mode after only the
			// batch and timeout checks.
			if (mode != "BULK")
			{
				var soqlMode = ConnectionProperties.GetConnectionProperty("soapOption");
				if (soqlMode != null)
				{
					mode = soqlMode.Value;
				}
			}
			var isBulkMode = string.Equals(mode, "BULK", StringComparison.InvariantCultureIgnoreCase);
			var isBulkChunkMode = false;
			if (isBulkMode)
			{
				var pkChunking = ConnectionProperties.GetConnectionProperty("pkChunking").Value;
				// Only the exact strings "true" or "1" enable chunking, so "True" leaves it off.
				isBulkChunkMode = (pkChunking == "true" || pkChunking == "1");
			}

			helper.ProxySettings = proxySettings;
			// The token is appended directly to the password; password "p" and token "t" give
			// "pt".
			helper.Login(loginParams.UserId, string.Format("{0}{1}", loginParams.Password, loginParams.Token),
				loginParams.Url);
			// connection and IsConnected change only after Login returns. A throwing login leaves
			// both as they were.
			connection = helper;
			// Settings are copied as raw strings, including ones not validated for the current
			// mode.
			helper.batchSize = batchSize;
			helper.chunkSize = chunkSize;
			helper.threadCount = threadCount;
			helper.isBulkMode = isBulkMode;
			helper.isBulkChunkMode = isBulkChunkMode;
			helper.mode = mode;
			IsConnected = true;
			if (testConnectOnly)
			{
				helper.DescribeGlobal();
			}
		}

        /// <summary>
        /// Does not call into the helper. When nothing is connected, it does nothing.
        /// </summary>
        public void Close()
        {
            if (connection != null)
            {
                connection = null;
                IsConnected = false;
            }
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Reads only the stored properties, not the connection state.
        /// </summary>
        public string GetConnectionString()
        {
            return ConnectionProperties.ToSourceConnectionString();
        }
    }
}
