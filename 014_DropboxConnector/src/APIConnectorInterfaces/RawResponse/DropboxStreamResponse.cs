/*
 * Wraps a Dropbox download endpoint as a stream that can be reopened. Each call to GetStream or
 * GetStreamRange first disposes the previous response and stream. It then posts to the stored URL
 * with the stored argument header, token and table tracking info, and keeps the new response and
 * stream as its current state. GetStreamRange adds a starting byte offset and turns a 416 reply
 * into StreamRangeException. Dispose releases whatever is current.
 */
using System;
using System.IO;
using System.Net;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using DropboxConnector;

namespace APIConnectorInterfaces.RawResponse
{
    public class DropboxStreamResponse: IStreamResponse
    {
        private readonly DropboxOAuthHttpRequestMapper _httpApi;
        private readonly string _url;
        private readonly string _headerData;
        private readonly DropboxTokenHolder _tokenHolder;
        private readonly string _tableName;
        private readonly bool _isRunningIntegratedInSense;
        /// <summary>
        /// Only the latest response and its stream are held; each new request replaces them after
        /// cleanup, so a stream returned earlier is closed by the next call.
        /// </summary>
        private WebResponse _currentResponse;
        private Stream _currentStream;

        public DropboxStreamResponse(DropboxOAuthHttpRequestMapper httpApi, string url, string headerData, DropboxTokenHolder tokenHolder, string tableName, bool isRunningIntegratedInSense)
        {
            _httpApi = httpApi;
            _url = url;
            _headerData = headerData;
            _tokenHolder = tokenHolder;
            _tableName = tableName;
            _isRunningIntegratedInSense = isRunningIntegratedInSense;
        }
        public Stream GetStream()
        {
            CleanUpIfNecessary();

            // The header data travels as the value of the Dropbox-API-Arg header, and no request
            // body is passed.
            var state = new DropboxConnector.DropboxConnector.State { Header = "Dropbox-API-Arg: " + _headerData };

            var httpResult = _httpApi.MakePostRequest(_url, _tokenHolder, null, state, null, TrackingInfo.Table(_tableName));

            _currentResponse = httpResult.Response;
            _currentStream = _currentResponse.GetResponseStream();

            return _currentStream;
        }

        public Stream GetStreamRange(long fromBytes)
        {
            try
            {
                CleanUpIfNecessary();

                // 416 replies are left out of logging, since a start offset at or past the end of
                // the content is an expected outcome here rather than a failure.
                var optionalLogging = RequestLoggingConfig.SkipStatusCodes(_isRunningIntegratedInSense, (int)HttpStatusCode.RequestedRangeNotSatisfiable);
                var state = new DropboxConnector.DropboxConnector.State { Header = "Dropbox-API-Arg: " + _headerData, FromBytes = fromBytes };
                var httpResult = _httpApi.MakePostRequest(_url, _tokenHolder, null, state, optionalLogging, TrackingInfo.Table(_tableName));

                _currentResponse = httpResult.Response;
                _currentStream = _currentResponse.GetResponseStream();

                return _currentStream;
            }
            catch (Exception ex)
            {
                // Only a 416 status found in the exception becomes StreamRangeException, so
                // callers can tell an out-of-range offset from other errors. Anything else,
                // including a failure with no web exception, is rethrown unchanged.
                var exDetails = WebExceptionDetails.FindAndParseWebException(ex);
                if (exDetails != null && exDetails.HttpStatusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
                {
                    throw new StreamRangeException(exDetails.WebException);
                }

                throw;
            }
        }

        public void Dispose()
        {
            CleanUpIfNecessary();
        }

        /// <summary>
        /// Errors during disposal are swallowed so cleanup cannot block a new request or Dispose.
        /// The stream is released before the response that owns it.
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
    }
}
