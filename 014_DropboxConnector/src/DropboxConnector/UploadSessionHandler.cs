/*
 * Streams data to Dropbox through an upload session by buffering incoming chunks and sending each
 * full buffer as one request. The caller feeds bytes through WriteByteRange and then calls
 * Complete. The first request opens the session with upload_session/start and stores the returned
 * session id, and later ones go to append_v2 with a cursor offset. A running byte total, shared by
 * SendRequest and Complete, supplies the offset for each append and for the finish call, which
 * commits the file to the configured path with the chosen mode, autorename and mute flags.
 */
using APIConnector.Interfaces;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using static APIConnectorInterfaces.Helpers;

namespace DropboxConnector
{
    class UploadSessionHandler : IUploadHandler
    {
        private readonly Part _request;
        private readonly DropboxOAuthHttpRequestMapper _httpApi;
        private readonly IDataHelper _dataHelper;
        private readonly DropboxTokenHolder _token;
        private readonly string _dropboxUploadPath;
        private readonly string _mode = "overwrite";
        private readonly bool _autorename;
        private readonly bool _mute;
        private readonly string _tableName;
        private readonly IQwcLogger _logger;
        /// <summary>
        /// Empty until the first response is parsed; its emptiness is what sends SendRequest to
        /// start rather than append.
        /// </summary>
        private string _sessionId;
        /// <summary>
        /// Bytes sent so far, used as the cursor offset of the next append and of finish, so it
        /// must grow only after a request returns.
        /// </summary>
        private long _totalBytesSent = 0;
        /// <summary>
        /// Lets the very first WriteByteRange call through even with zero bytes; after that a zero
        /// count ends the writing.
        /// </summary>
        private bool _firstTime = true;
        private int _requestNumber = 1;
        private const int MaxRequestSizeMb = 10;

        /// <summary>
        /// Constructor using default mode of 'overwrite'
        /// </summary>
        public UploadSessionHandler(DropboxOAuthHttpRequestMapper httpApi, IDataHelper dataHelper, DropboxTokenHolder token,
            string dropboxUploadPath, string tableName, IQwcLogger logger) 
            : this(httpApi, dataHelper, token, dropboxUploadPath, "overwrite", false, false, tableName, logger)  {
        }

        /// <summary>
        /// Parameterised Constructor for set mode, autorename and mute options
        /// </summary>
        public UploadSessionHandler(DropboxOAuthHttpRequestMapper httpApi, IDataHelper dataHelper, DropboxTokenHolder token,
            string dropboxUploadPath, string mode, bool autorename, bool mute, string tableName, IQwcLogger logger) {
            var requestSize = MaxRequestSizeMb; 
            // 10 MB gives a buffer of 10 * 1024 * 1024 = 10485760 bytes, the size at which a
            // request is sent.
            _request = new Part(requestSize * 1024 * 1024);
            _httpApi = httpApi;
            _dataHelper = dataHelper;
            _token = token;
            _dropboxUploadPath = dropboxUploadPath;
            _mode = mode;
            _autorename = autorename;
            _mute = mute;
            _tableName = tableName;
            _logger = logger;
            _logger.Trace(this, $"Created {nameof(UploadSessionHandler)} size {requestSize}MB.");
        }

        public void Initiate()
        {
        }

        public bool WriteByteRange(byte[] chunkBuffer, int bytesReadCount) {
            // A zero-byte read after the first call ends input: nothing is copied and false tells
            // the caller to stop.
            if (!_firstTime && bytesReadCount == 0) {
                _logger.Trace(this, $"{nameof(WriteByteRange)} found {nameof(bytesReadCount)} == 0, returning...");
                return false;
            }

            _request.CopyIn(chunkBuffer, bytesReadCount);
            // Each full buffer is sent as a non-final request and reset, so a 25 MB input sends
            // two 10 MB requests here and leaves 5 MB for Complete.
            if (_request.IsFull) {
                SendRequest(_request.Bytes, false);
                _request.Reset();
            }
            if (_firstTime) {
                _firstTime = false;
            }
            return true;
        }

        public void Complete() {
            _logger.Trace(this, $"Complete for session id={_sessionId}.");
            // Remaining bytes go out before finish so the commit offset covers them; if nothing
            // was ever sent an empty start still opens the session before finish is called.
            if (_request.HasBytes || string.IsNullOrEmpty(_sessionId)) {
                SendRequest(_request.Bytes, true);
            }

            // The offset must equal every byte sent, including any buffer flushed just above;
            // finish itself carries an empty body.
            var parameters = new {
                cursor = new {
                    session_id = _sessionId,
                    offset = _totalBytesSent
                },
                commit = new {
                    path = _dropboxUploadPath,
                    mode = _mode,
                    autorename = _autorename,
                    mute = _mute
                }
            };
            var param = Json.ToJson(parameters, true);

            DropboxConnector
                .RequestJson(_httpApi, $"{DropboxConnector.ContentApiRoot}/2/files/upload_session/finish",
                    _token, new byte[] { },
                    new DropboxConnector.State { SendOctetStream = true, Header = $"Dropbox-API-Arg: {param}" }, _tableName);
        }

        /// <summary>
        /// isComplete only changes the trace message; start versus append is decided by whether a
        /// session id exists.
        /// </summary>
        private void SendRequest(byte[] bytes, bool isComplete)
        {
            var isCompleteDetails = isComplete ? " on complete" : ""; 
            _logger.Trace(this, $"About to send request={_requestNumber}{isCompleteDetails} ({bytes.Length} bytes).");
            if (string.IsNullOrEmpty(_sessionId))
            {
                var response = DropboxConnector.RequestJson(_httpApi, $"{DropboxConnector.ContentApiRoot}/2/files/upload_session/start", _token, bytes,
                    new DropboxConnector.State { SendOctetStream = true }, _tableName);

                var xml = _dataHelper.ConvertJsonToXml(response);

                // The JSON response is converted to XML so the session id can be read by XPath;
                // without it no append or finish can address the session, hence the exception.
                _sessionId = xml.SelectSingleNode("//DATA/session_id")?.InnerText;
                if (string.IsNullOrEmpty(_sessionId))
                {
                    throw new APIConnectorException("Could not get session id!", this);
                }
            }
            else
            {
                // The offset is the total before this chunk: after a 10485760-byte start, the
                // first append reports offset 10485760.
                var parameters = new
                {
                    cursor = new {
                        session_id = _sessionId,
                        offset = _totalBytesSent
                    },
                };
                var param = Json.ToJson(parameters, true);

                DropboxConnector
                    .RequestJson(_httpApi, $"{DropboxConnector.ContentApiRoot}/2/files/upload_session/append_v2",
                        _token, bytes, new DropboxConnector.State
                        {
                            SendOctetStream = true,
                            Header = $"Dropbox-API-Arg: {param}"
                        }, _tableName);
            }
            // If the request call throws, this line is not reached and the total is not advanced.
            _totalBytesSent += bytes.Length;
            _requestNumber++;

        }

    }
}
