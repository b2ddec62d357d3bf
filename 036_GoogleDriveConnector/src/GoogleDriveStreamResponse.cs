/*
 * Downloads a Google Drive file's content as a stream, either the whole file or from a byte
 * offset, through an OAuth2 helper that works with a refresh token. Each request first disposes
 * the previous response and stream, so at most one download is open and a stream returned earlier
 * is closed by the next call. For ranged reads, a State object carries the offset to a
 * ConfigureRequest handler that is attached only for that request, and a 416 reply becomes a
 * StreamRangeException. Dispose releases whatever is still open.
 */
using System;
using System.IO;
using System.Net;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.RawResponse;

namespace GoogleDriveConnector
{
    public class GoogleDriveStreamResponse
        : IStreamResponse
    {
        private readonly IOAuth2WithRefreshTokenAPIHelper _httpApi;
        private readonly string _fileId;
        private readonly string _refreshToken;
        private readonly string _tableName;
        private readonly bool _isRunningIntegratedInSense;
        /// <summary>
        /// Keep the latest response and its stream so the next request or Dispose can release them.
        /// </summary>
        private WebResponse _currentResponse;
        private Stream _currentStream;

        #region Constructors

        public GoogleDriveStreamResponse(IOAuth2WithRefreshTokenAPIHelper httpApi, string fileId, string refreshToken, string tableName, bool isRunningIntegratedInSense)
        {
            _httpApi = httpApi;
            _fileId = fileId;
            _refreshToken = refreshToken;
            _tableName = tableName;
            _isRunningIntegratedInSense = isRunningIntegratedInSense;
        }

        #endregion
        #region API functions

        public Stream GetStream()
        {
            // Releasing first means a stream handed out by an earlier call is closed from here on.
            CleanUpIfNecessary();
            // The alt=media query asks the Drive API for the file's content rather than its
            // metadata.
            var httpResponse = _httpApi.GetWithRefreshToken(GoogleDriveConnector.API_ROOT_DRIVE_V2 + "/files/" + _fileId + "?alt=media", _refreshToken, TrackingInfo.Table(_tableName));
            _currentResponse = httpResponse.Response;
            _currentStream = _currentResponse.GetResponseStream();
            return _currentStream;
        }

        public Stream GetStreamRange(long fromBytes)
        {
            try
            {
                CleanUpIfNecessary();
                var state = new State { FromBytes = fromBytes };

                // Status 416 is what a server returns when the offset lies at or past the end of
                // the file, so it is left out of the logged failures.
                var requestLoggingConfig = RequestLoggingConfig.SkipStatusCodes(_isRunningIntegratedInSense, (int)HttpStatusCode.RequestedRangeNotSatisfiable);

                // The helper is shared, so the handler is removed in the finally block even if the
                // request throws; otherwise later requests would still run it.
                _httpApi.ConfigureRequest += _httpApi_ConfigureRequest;
                IHttpHelperBasicResponse httpResponse;
                try
                {
                    httpResponse = _httpApi.MakeRequestWithRefreshToken(
                        eHTTPMethod.GET,
                        GoogleDriveConnector.API_ROOT_DRIVE_V2 + "/files/" + _fileId + "?alt=media",
                        _refreshToken,
                        enclosedEntity: null,
                        state:state,
                        callConfig: requestLoggingConfig,
                        trackingInfo: TrackingInfo.Table(_tableName));
                }
                finally
                {
                    _httpApi.ConfigureRequest -= _httpApi_ConfigureRequest;
                }
                _currentResponse = httpResponse.Response;
                _currentStream = _currentResponse.GetResponseStream();

                return _currentStream;
            }
            catch (Exception ex)
            {
                var webExceptionDetails = WebExceptionDetails.FindAndParseWebException(ex);
                // Only a 416 reply is turned into StreamRangeException, which wraps the original
                // web exception; any other error is rethrown with its stack intact.
                if (webExceptionDetails != null && webExceptionDetails.HttpStatusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
                {
                    throw new StreamRangeException(webExceptionDetails.WebException);
                }
                else
                {
                    throw;
                }
            }
        }

        private void _httpApi_ConfigureRequest(object sender, HttpHelperBeforeRequestEventArgs e)
        {
            // State that is null or of another type leaves the request unchanged.
            var state = e.State as State;
            if (state != null)
            {
                var fromBytes = state.FromBytes;
                // An offset of zero or less adds no Range header, so the whole file is fetched; an
                // offset of 1000 asks for bytes 1000 to the end.
                if (fromBytes > 0)
                {
                    e.WebRequest.AddRange(fromBytes);
                }
            }
        }

        #endregion


        #region IDisposable implementation

        public void Dispose()
        {
            CleanUpIfNecessary();
        }

        /// <summary>
        /// Each disposal has its own try block, so a failure closing the stream still lets the
        /// response be disposed. The fields are not cleared, so later calls dispose the same
        /// objects again.
        /// </summary>
        private void CleanUpIfNecessary()
        {
            if (_currentStream != null)
            {
                try
                {
                    _currentStream.Dispose();
                }
                catch (Exception)
                {

                }
            }
            if (_currentResponse != null)
            {
                try
                {
                    _currentResponse.Dispose();
                }
                catch (Exception)
                {

                }
            }
        }

        #endregion

        /// <summary>
        /// Passed as the request state so the offset reaches the ConfigureRequest handler.
        /// </summary>
        internal class State
        {
            public long FromBytes { get; set; }
        }
    }
}
