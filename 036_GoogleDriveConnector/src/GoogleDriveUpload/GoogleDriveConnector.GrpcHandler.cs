/*
 * Uploads a file to Google Drive through a resumable upload session, either creating a new file or
 * overwriting one found by name in the target folder. Initiate looks the name up, opens the
 * session and stores its Location URI. WriteByteRange then holds each incoming buffer back by one
 * call and collects them into a fixed 10 MB Part, which is sent whenever it fills.
 * CompleteAndReturnFileId sends whatever remains as the final request, carrying the total length.
 * Every request goes through the shared OAuth helper, and this instance's ConfigureRequest handler
 * adds headers and timeouts by reading the state object attached to each request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using APIConnector.Interfaces;
using APIConnectorInterfaces;
using APIConnectorInterfaces.GrpcSupport;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.HTTP_and_Authorisation.Retry;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using static APIConnectorInterfaces.Helpers;

namespace GoogleDriveConnector.GoogleDriveUpload
{
	public class GoogleDriveHelper : IGrpcUploadHandler
	{
		private readonly IOAuth2WithRefreshTokenAPIHelper _oauthHelper;
		private readonly string _refreshToken;
		private readonly IQwcLogger _logger;
		/// <summary>
		/// Session URI from the Location header of the initiate response; every chunk request is
		/// sent to it.
		/// </summary>
		private string _uploadLocation;

		/// <summary>
		/// Picks the HTTP method for chunk requests: POST for Upload, PATCH for Overwrite.
		/// </summary>
		private eOperation _operation;

		private readonly Part _part;
		/// <summary>
		/// Last buffer passed to WriteByteRange, not yet copied into _part, so the final buffer is
		/// still on hand when CompleteAndReturnFileId runs.
		/// </summary>
		private byte[] _previousBytes;
		private int _previousBytesRead;

		/// <summary>
		/// Called by both initiate methods so that a new session starts at byte offset 0 with an
		/// empty Part.
		/// </summary>
		private void Reset()
		{
			_part.Reset();
			_rangeEnd = 0;
			_previousBytes = null;
			_previousBytesRead = 0;
		}


		// This is being used to upload a file
		// Upload location is created by calling InitiateChunkedUpload
		// Then repeated calls to WriteByteRange, then call CompleteAndReturnFileId

		private long _rangeEnd = 0;

		// Number of MB for one chunk; the chunk size must be a multiple of 256 * 1024
		public GoogleDriveHelper(string refreshToken, IOAuth2WithRefreshTokenAPIHelper oAuthHelper,
			IQwcLogger logger)
		{

			// 10 * 1024 * 1024 = 10485760 bytes, which is 40 * 262144, so the check below passes.
			var multiple = 10;
			var chunkSize = multiple * 1024 * 1024;

			CheckChunkSize(chunkSize);

			_part = new Part(chunkSize);


			_oauthHelper = oAuthHelper;
			_refreshToken = refreshToken;
			_logger = logger;
			_oauthHelper.ConfigureRequest += _oauthHelper_ConfigureRequest;
			// The handler may be subscribed by several helpers sharing one OAuth helper; each
			// request is matched back to its owner through the state object.
			_oauthHelper.UnderlyingHttpHelper.SetRetryStrategy(GoogleDriveConnector.CreateRetryStrategy);
		}

		private void CheckChunkSize(int chunkSize)
		{
			// 262144 is 256 * 1024.
			if (chunkSize % 262144 != 0)
				throw new Exception(
					string.Format("Chunk size must be divisible by 256 * 1024 but was {0}", chunkSize));
		}

		internal class UploadState
		{
			public readonly string ContentType;
			public readonly string XContentType;
			public readonly string ContentRange;
			public readonly GoogleDriveHelper Uploader;

			public UploadState(GoogleDriveHelper uploader, string contentType, string xContentType, string contentRange)
			{
				Uploader = uploader;
				ContentType = contentType;
				XContentType = xContentType;
				ContentRange = contentRange;
			}
		}

		internal class GetFileState
		{
			public readonly GoogleDriveHelper Uploader;
			public readonly int TimeoutMs;

			public GetFileState(GoogleDriveHelper uploader, int timeoutMs)
			{
				Uploader = uploader;
				TimeoutMs = timeoutMs;
			}
		}

		private void _oauthHelper_ConfigureRequest(object sender, HttpHelperBeforeRequestEventArgs e)
		{
			// Requests created by another GoogleDriveHelper carry that instance as Uploader and
			// are skipped here. The file lookup passes 5000 ms.
			if (e.State is GetFileState getFileState && getFileState.Uploader == this)
			{
				e.WebRequest.Timeout = getFileState.TimeoutMs;
			}
			else if (e.State is UploadState state && state.Uploader == this)
			{
				if (!string.IsNullOrEmpty(state.ContentType))
				{
					e.WebRequest.ContentType = state.ContentType;
				}

				// Null for initiate requests; set only on chunk requests.
				if (state.ContentRange != null)
				{
					_logger.Trace(this, "Setting Content-Range to " + state.ContentRange);
					e.WebRequest.Headers.Add("Content-Range", state.ContentRange);
				}

				if (!string.IsNullOrEmpty(state.XContentType))
				{
					e.WebRequest.Headers.Add("X-Upload-Content-Type", state.XContentType);
				}
			}
		}


		public string GetFileId(string folderOrDriveId, string fileName)
		{
			// Backslashes are doubled first, and then quotes are escaped, so the escaping
			// backslash added before a quote is not doubled again. This keeps the name valid
			// inside the single-quoted Drive query literal.
			var safeName = fileName.Replace("\\", "\\\\").Replace("'", "\\'");
			var safeFolderId = (folderOrDriveId ?? "").Replace("\\", "\\\\").Replace("'", "\\'");

			var url = new APIQuery(GoogleDriveConnector.API_ROOT_DRIVE_V3 + "/files");

			var query = "'" + safeFolderId + "' in parents and trashed=false and name='" + safeName + "'";
			url.SetQueryParam("q", query);
			url.SetQueryParam("supportsAllDrives", "true");
			url.SetQueryParam("includeItemsFromAllDrives", "true");

			var apiResponse = _oauthHelper.MakeRequestWithRefreshToken(eHTTPMethod.GET,
				url.GetUrl(), _refreshToken, null,
				new GetFileState(this, 5000), TrackingInfo.Operation("FindFile"));

			var str = apiResponse.ReadString();
			var myList = Json.FromJson<GoogleDriveList>(str);

			// Returns null when nothing matches, the single id when one file matches, and throws
			// when there are duplicates.
			if (myList.Files.Count == 0)
				return null;

			if (myList.Files.Count == 1)
			{
				var googleDriveItem = myList.Files.Single();
				return googleDriveItem.id;
			}

			throw new Exception(string.Format(
				"There are {0} files with the same name in folder/drive id {1}. This connector does not currently support multiple files with the same name.",
				myList.Files.Count, folderOrDriveId));
		}

		private string GetInitiateJsonMetadata(string fileName, string folderId, string description)
		{
			var googleMetadata = new Dictionary<string, object>();
			// Name is left out when it is empty, and parents when folderId is null. The overwrite
			// path passes both as null, so it sends only the description.
			if (!string.IsNullOrEmpty(fileName))
				googleMetadata["name"] = fileName;

			if (folderId != null)
				googleMetadata["parents"] = new[] { folderId };

			googleMetadata["description"] = description;

			return Json.ToJson(googleMetadata, false);
		}

		public eOperation Initiate(string fileName, string folderId)
		{
			// A non-empty id means the same name already exists in the folder, so that file's
			// content is replaced instead of a duplicate being created.
			var existingFileId = GetFileId(folderId, fileName);
			if (!string.IsNullOrEmpty(existingFileId))
			{
				InitiateChunkedOverwrite(existingFileId);
			}
			else
			{
				InitiateChunkedUpload(fileName, folderId);
			}

			return _operation;
		}

		public void InitiateChunkedUpload(string fileName, string folderId)
		{
			Reset();
			_operation = eOperation.Upload;

			var description = "";

			var apiResponse = _oauthHelper.MakeRequestWithRefreshToken(eHTTPMethod.POST,
				GoogleDriveConnector.API_ROOT_UPLOAD_V3 + "/files?uploadType=resumable&supportsAllDrives=true",
				_refreshToken, GetInitiateJsonMetadata(fileName, folderId, description),
				new UploadState(this, "application/json; charset=UTF-8", "application/octet-stream", null),
				TrackingInfo.Operation("Initiate", ExtraInfo.Create(_operation.ToString())));

			_uploadLocation = apiResponse.ResponseHeader("Location");

			_logger.Info(this, string.Format("Initiated for {0}", _operation));
		}

		public void InitiateChunkedOverwrite(string fileId)
		{
			Reset();
			_operation = eOperation.Overwrite;

			var description = "";

			var apiResponse = _oauthHelper.MakeRequestWithRefreshToken(eHTTPMethod.PATCH,
				GoogleDriveConnector.API_ROOT_UPLOAD_V3 + "/files/" + fileId +
				"?uploadType=resumable&supportsAllDrives=true",
				_refreshToken, GetInitiateJsonMetadata(null, null, description),
				new UploadState(this, "application/json; charset=UTF-8", "application/octet-stream", null),
				TrackingInfo.Operation("Initiate", ExtraInfo.Create(_operation.ToString())));

			_uploadLocation = apiResponse.ResponseHeader("Location");

			_logger.Info(this, string.Format("Initiated for {0}", _operation));
		}

		public void WriteByteRange(byte[] byteBuffer, int bytesRead)
		{
			if (_previousBytes != null)
			{
				// The buffer from the previous call is written now and the current one is held
				// back, so the last buffer always reaches CompleteAndReturnFileId.
				_part.CopyIn(_previousBytes, _previousBytesRead);
				if (_part.IsFull)
				{
					WriteDataToDrive(_part.Bytes, false);
					_part.Reset();
				}
			}

			_previousBytes = byteBuffer;
			_previousBytesRead = bytesRead;
		}

		public string CompleteAndReturnFileId()
		{
			_part.CopyIn(_previousBytes, _previousBytesRead);

			var hasLeftOvers = _part.HasLeftOvers;
			if (hasLeftOvers)
			{
				// When HasLeftOvers is true, the full Part is sent as a non-final chunk. The final
				// request then carries what Part holds after Reset.
				WriteDataToDrive(_part.Bytes, false);
				_part.Reset();

				return WriteDataToDrive(_part.Bytes, true);
			}

			return WriteDataToDrive(_part.Bytes, true);
		}

		private string WriteDataToDrive(byte[] bytes, bool isFinal)
		{
			var method = _operation == eOperation.Upload ? eHTTPMethod.POST : eHTTPMethod.PATCH;

			_rangeEnd = _rangeEnd + bytes.Length;
			var end = _rangeEnd - 1; // Zero based
			var start = _rangeEnd - bytes.Length;
			var total = "*";

			// "*" tells the service that the total is still unknown. Only the final request states
			// the length.
			if (isFinal)
				total = _rangeEnd.ToString();

			try
			{
				var contentRange = string.Format("bytes {0}-{1}/{2}", start, end, total);
				_logger.Trace(this, "Sending " + contentRange);

				var apiResponse = _oauthHelper.MakeRequestWithRefreshToken(method, _uploadLocation,
					_refreshToken, bytes,
					new UploadState(this, "application/octet-stream", null, contentRange),
					RequestLoggingConfig.LogFinalError(false), TrackingInfo.Operation("Upload"));

				_logger.Info(this, string.Format("{0} complete.", _operation));
				var str = apiResponse.ReadString();
				var googleDriveItem = Json.FromJson<GoogleDriveItem>(str);
				return googleDriveItem.id;
			}
			catch (Exception ex)
			{
				var httpWebRequestException = ex.InnerException as WebException;
				// Only a WebException wrapped as the InnerException is examined; any other failure
				// propagates unchanged.
				if (httpWebRequestException == null) throw;

				var httpWebResponse = (HttpWebResponse) httpWebRequestException.Response;

				// Status 308 is the service's answer to a non-final chunk that was accepted while
				// the upload is still incomplete.
				if (httpWebResponse == null || httpWebResponse.StatusCode != (HttpStatusCode) 308)
				{
					throw;
				}

				var dictionary = (httpWebResponse.Headers).EXT_ToDictionary();
				var range = dictionary["Range"];
				_logger.Trace(this, "Range header returned: " + range);
				// For a Range value such as "bytes=0-10485759", the part after '-' gives 10485759,
				// which must equal the end just sent.
				var lastByteReceived = long.Parse(range.Split('-')[1]);
				if (lastByteReceived != end)
				{
					throw new Exception(string.Format(
						"Range header in response was {0} but last byte sent was {1}. Connector does not currently handle resending missed data.",
						range, end));
				}

				// Null means the chunk was accepted. Only the final request returns a file id.
				return null;
			}
		}

		public class GoogleDriveItem
		{
			public string kind = null;
			public string id = null;
			public string name = null;
			public int size = 0;
			public string mimeType = null;
			public string md5Checksum = null;
		}

		internal class GoogleDriveList
		{
			public List<GoogleDriveItem> Files = null;
		}

		public bool WriteByteRange(byte[] buffer)
		{
			// Always returns true, because failures surface as exceptions.
			WriteByteRange(buffer, buffer.Length);

			return true;
		}

		public void Complete()
		{
			// The file id is discarded here.
			CompleteAndReturnFileId();
		}

		public static void WriteStreamToGrpcHandler(Stream stream, IGrpcUploadHandler grpcHandler,
			IProgress progress, int bufferSize = 65536)
		{
			// Two buffers let the loop read ahead one block and so detect the end of the stream
			// before calling Complete.
			var bytes = new byte[bufferSize];
			var bytesRead = 0;

			var nextBytes = new byte[bufferSize];

			long totalBytesWritten = 0;
			long previousMbWritten = 0;

			var mb = 1048576;

			// Integer division: a 12.5 MB stream reports 12 as its total.
			var totalMb = stream.Length / mb;

			bytesRead = stream.Read(bytes, 0, bufferSize);
			
			while (!progress.Cancelled)
			{
				// A new array of exactly bytesRead length is needed because GoogleDriveHelper
				// keeps a reference to the array it is given. Reusing the read buffer would
				// overwrite data it has not yet sent.
				var buffer = new byte[bytesRead];
				Array.Copy(bytes, buffer, bytesRead);
				grpcHandler.WriteByteRange(buffer);

				var nextBytesRead = stream.Read(nextBytes, 0, bufferSize);
				totalBytesWritten += nextBytesRead;
				var mbWritten = totalBytesWritten / mb;
				// Progress is reported only after at least 5 more whole MB have been read, which
				// limits how often Set is called.
				if (mbWritten - previousMbWritten >= 5)
				{
					progress.Set((int) totalMb, (int) mbWritten, "Processing...");
					previousMbWritten = mbWritten;
				}

				// An empty stream still sends one zero-length buffer before Complete. If progress
				// is cancelled, the loop exits without calling Complete.
				if (nextBytesRead == 0)
				{
					// End of stream
					grpcHandler.Complete();
					break;
				}

				bytesRead = nextBytesRead;
				bytes = nextBytes;
			}
		}


		/// <summary>
		/// Set by whichever initiate method ran last.
		/// </summary>
		public enum eOperation
		{
			Upload,
			Overwrite
		}
	}
}
