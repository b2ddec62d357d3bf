/*
 * Exposes Dropbox account details, folder listings, search, revisions, file downloads and uploads
 * as named tables on top of the connector base class. PopulateTableSet must run first: it builds
 * the OAuth2 implementation, wires two HTTP helpers to one request-configuration handler and one
 * retry strategy, and creates the parameter fields and table definitions that onRequestTable later
 * reads. onRequestTable copies the current parameter values into an Inputs object, picks a token
 * holder, and dispatches on the table name. JSON responses are turned into XML and projected
 * through selector lists into DataTables. Paged tables follow a cursor or a start offset until the
 * data runs out, the run is cancelled or the preview row cap is reached, and per-request content
 * type, headers and byte range travel in a State object.
 */
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.GrpcSupport;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.HTTP_and_Authorisation.Retry;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.RawResponse;
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.Tables_and_Data.Parameters;
using APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules;
using APIConnectorInterfaces.Tables_and_Data.Sels;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;

namespace DropboxConnector
{
	public class DropboxConnector : APIConnectorBase
	{
		/// <summary>
		/// Root for the JSON endpoints (account, listing, metadata, search). Every POST to it is
		/// made with a State whose SendJson is true, or with no body at all.
		/// </summary>
		private static readonly string ApiRoot = "https://api.dropboxapi.com";
		/// <summary>
		/// Root for file content; download and upload requests pass their arguments in a
		/// Dropbox-API-Arg header rather than in the body. Being internal, it can be reached from
		/// other types in this assembly.
		/// </summary>
		internal static readonly string ContentApiRoot = "https://content.dropboxapi.com";
		private static readonly int MaxFileUploadSizeInMb = 150;
		/// <summary>
		/// 150 * 1024 * 1024 = 157,286,400 bytes. UploadFile rejects a larger local file before any
		/// request is made.
		/// </summary>
		private static readonly int MaxFileUploadSizeInBytes = MaxFileUploadSizeInMb * 1024 * 1024;

		/// <summary>
		/// Substrings matched against the failure summary when the status code is none of those
		/// handled explicitly in CreateRetryStrategy. Any match gives a retry with the default
		/// backoff wait.
		/// </summary>
		private static readonly string[] RetryScenarios = new[] { "An error occurred while sending the request", "Address not available", "Operation timed out", "The operation has timed out", "Resource temporarily unavailable" };

		/// <summary>
		/// Parameter fields are created in PopulateTableSet and shared by every table definition
		/// that lists them. onRequestTable reads their current values once per request.
		/// </summary>
		private ParameterSimple pDropboxPath;
		private ParameterSimple pDropboxUploadPath;
		private ParameterSimple pDropboxFolder;
		private ParameterSimple pRecursive;
		private ParameterSimple pIncludeMediaInfo;
		private ParameterSimple pIncludeDeleted;
		private ParameterSimple pLocalPath;
		private ParameterSimple pLocalDownloadPath;
		private ParameterSimple pMode;
		private ParameterSimple pAutoRename;
		private ParameterSimple pMute;
		private ParameterSimple pDropboxFile;
		private ParameterSimple pRevisionsLimit;
		private ParameterSimple pSearchFolder;
		private ParameterSimple pSearchQuery;
		private ParameterSimple pDirectOnly;
		private ParameterSimple pSearchMode;
		private ParameterSimple pFileStatus;
		private ParameterSimple pFileCategories;
		private ParameterSimple pFilenameOnly;
		private ParameterSimple pFileExtensions;

		/// <summary>
		/// Token parameter holding the refresh and access tokens. Every table definition below
		/// lists it as required.
		/// </summary>
		private ParameterOAuth2Token pOAuth2;

		/// <summary>
		/// Chosen in PopulateTableSet. GetRequiredPermissions also reads it, so that call depends
		/// on PopulateTableSet having run.
		/// </summary>
		private IOAuth2ImplementationRefreshToken _oauth2Implementation;
		/// <summary>
		/// Every HTTP call in this class goes through this mapper, which holds both the
		/// refresh-token helper and the no-refresh helper.
		/// </summary>
		private DropboxOAuthHttpRequestMapper _httpApi;

		/// <summary>
		/// A new dictionary is built on each access, so callers may change the one they receive
		/// without affecting later calls.
		/// </summary>
		public override Dictionary<eConnectorVariant, string> NameMapping  =>
			new Dictionary<eConnectorVariant, string>
			{
				[eConnectorVariant.Garvovex] = "Garvovex Dropbox Connector",
				[eConnectorVariant.Metadata] = "Dropbox Metadata",
				[eConnectorVariant.Partner] = "Dropbox",
			};
		public override int Tier =>
			1;
		public override string HelpUrl =>
			ConvertHelpIdToURL("helpid:Dropbox_connector");
		public override string APIVersion =>
			"v2";

		/// <summary>
		/// Builds the authentication objects and HTTP helpers, then declares the parameters and
		/// tables. The parameter fields set here are the ones onRequestTable reads, so this method
		/// must run before any table is requested.
		/// </summary>
		protected override void PopulateTableSet(TableSet ts)
		{
			var clientId = HostServices.Environment.ConnectorSettings.GetClientId(ConnectorId);
			var scopes = new ScopeProvider().Get(ConnectorContext);
			// The PKCE choice and the scopes both come from the connector context, so the same
			// build can authenticate either way.
			var isPkce = new UsePkceProvider().UsePkce(ConnectorContext);

			if (isPkce)
			{
				// The PKCE flow needs no client secret. Only the other branch reads it from the
				// connector settings.
				_oauth2Implementation = DropboxOAuth2.CreatePkceInstance(clientId, scopes, HostServices.APICallTracker);
			}
			else
			{
				var clientSecret = HostServices.Environment.ConnectorSettings.GetClientSecret(ConnectorId);
				_oauth2Implementation = DropboxOAuth2.CreateNonPkceInstance(clientId, clientSecret, scopes, HostServices.APICallTracker);
			}

			var withRefreshTokenHelper = HostServices.GetOAuth2WithRefreshTokenAPIHelper(ConnectorContext.IsInSense, _oauth2Implementation);
			// Subscribing OnConfigureRequest lets the State object passed with each call set the
			// content type, extra header and range. The retry factory gives every request the
			// status-code policy from CreateRetryStrategy.
			withRefreshTokenHelper.ConfigureRequest += OnConfigureRequest;
			withRefreshTokenHelper.UnderlyingHttpHelper.SetRetryStrategy(CreateRetryStrategy);

			// The helper for access-token-only use gets the same handler and retry factory, so
			// requests behave the same whichever helper the mapper picks.
			var noRefreshTokenHelper = HostServices.GetOAuth2APIHelperNoRefreshToken(ConnectorContext.IsInSense);
			noRefreshTokenHelper.ConfigureRequest += OnConfigureRequest;
			noRefreshTokenHelper.UnderlyingHttpHelper.SetRetryStrategy(CreateRetryStrategy);

			_httpApi = new DropboxOAuthHttpRequestMapper(withRefreshTokenHelper, noRefreshTokenHelper);

			pOAuth2 = new ParameterOAuth2Token(_oauth2Implementation);

			pDropboxPath = new ParameterSimple("dropboxPath")
			{
				Label = "Dropbox path",
				Notes = $"The relative path of the file in your Dropbox folder (including filename and extension)." +
						$"{Environment.NewLine}{Environment.NewLine}" +
						"You may use an id or revision for this parameter e.g. id:a4ayc_80_OEAAAAAAAAAYa OR rev:a1c10ce0dd78."
			};

			pDropboxUploadPath = new ParameterSimple("dropboxUploadPath")
			{
				OldKeys = new[] { "uploadPath" },
				Label = "Dropbox upload path",
				Notes = "The relative upload path of the file in your Dropbox folder (including filename and extension)."
			};

			pDropboxFolder = new ParameterSimple("dropboxFolder")
			{
				OldKeys = new[] { "dir" },
				Label = "Dropbox folder",
				Notes = "The relative path of a Dropbox folder e.g. '/Homework/math'. Leave empty for root folder."
			};
			// Null or empty passes, meaning the root folder. "/Homework/math" passes, but
			// "Homework" throws APIConnectorInvalidParameterException. The last argument is the
			// message given to the rule itself.
			pDropboxFolder.AddValidationRule(new CustomValidationRule(
				str =>
				{
					if (!string.IsNullOrEmpty(str) && !str.StartsWith("/"))
					{
						throw new APIConnectorInvalidParameterException(
							$"The {pDropboxFolder.Label} must be empty or start with a '/'.", pDropboxFolder.Key, this);
					}
				}, $"The {pDropboxFolder.Label} must be empty or start with a '/'."));


			// Boolean defaults are written as false.ToString(), which is "False".
			// CurrentValueAsBool later turns the value back into a bool.
			pRecursive = new ParameterSimple("recursive")
			{
				Label = "Recursive",
				Notes = "If true, the operation will be applied recursively to all subfolders and the response will contain contents of all subfolders.",
				Type = eInputParameterType.Boolean,
				DefaultValue = false.ToString(),
				InitialUIValue = false.ToString()
			};
			pIncludeMediaInfo = new ParameterSimple("includeMediaInfo")
			{
				Label = "Include media info",
				Notes = " If true, the response will contain media info for photo and video.",
				Type = eInputParameterType.Boolean,
				DefaultValue = false.ToString(),
				InitialUIValue = false.ToString()
			};
			pIncludeDeleted = new ParameterSimple("includeDeleted")
			{
				Label = "Include deleted",
				Notes = "If true, the response will include entries for files and folders that used to exist but were deleted.",
				Type = eInputParameterType.Boolean,
				DefaultValue = false.ToString(),
				InitialUIValue = false.ToString()
			};
			pLocalPath = new ParameterSimple("localPath")
			{
				Label = "Local path",
				Notes = "The local path of the file you would like to upload to your Dropbox folder (including filename and extension).",
			};
			pLocalDownloadPath = new ParameterSimple("localDownloadPath")
			{
				Label = "Local download path",
				Notes = "The local path to download to (including filename and extension)."
			};

			// Validation against the possible values rejects anything other than "add" or
			// "overwrite". UploadFile passes the value on unchanged to the upload session handler.
			pMode = new ParameterSimple("mode")
			{
				Label = "Mode",
				Notes = "Selects what to do if the file already exists. In the event of a conflict, using 'overwrite' will always overwrite the file. Using 'add' will either cause an error, or if you have set auto rename to true a number will be appended to the file name.",
				UiType = eParameterExUIType.RadioButton,
				DefaultValue = "overwrite",
				InitialUIValue = "overwrite",
			}.SetPossibleValues(new[] { "add", "overwrite" })
				.SetValidateAgainstPossibleVals();
			pAutoRename = new ParameterSimple("autoRename")
			{
				Label = "Auto rename",
				Notes = "In the event of a conflict, try to autorename the file. The default is false.",
				Type = eInputParameterType.Boolean,
				DefaultValue = false.ToString(),
				InitialUIValue = false.ToString(),
			};
			pMute = new ParameterSimple("mute")
			{
				Label = "Mute",
				Notes = "Normally, users are made aware of any file modifications in their Dropbox account via notifications in the client software. If true, this tells the clients that this modification shouldn't result in a user notification. The default is false.",
				Type = eInputParameterType.Boolean,
				DefaultValue = false.ToString(),
				InitialUIValue = false.ToString(),
			};
			pDropboxFile = new ParameterSimple("dropboxFile")
			{
				OldKeys = new[] { "filePath" },
				Label = "Dropbox file",
				Notes = "The path to the file you want to see the revisions of.",
			};
			// The range is 1 to 100 with a default of 10. In a preview run inside IsInSense,
			// onRequestTable further cuts it down to the preview row limit.
			pRevisionsLimit = new ParameterSimple("revisionsLimit")
			{
				OldKeys = new[] { "limit" },
				Label = "Revisions limit",
				Notes = $"The maximum number of revision entries returned. The default is {10}, max is {100}.",
				Type = eInputParameterType.Integer,
				DefaultValue = 10.ToString(),
				Minimum = 1,
				Maximum = 100,
			};
			pSearchFolder = new ParameterSimple("searchFolder")
			{
				OldKeys = new[] { "searchFolderPath" },
				Label = "Search folder",
				Notes = "The path in Dropbox to search.",
			};
			pSearchQuery = new ParameterSimple("searchQuery")
			{
				Label = "Search query",
				Notes = "The string to search for. The search string is split on spaces into multiple tokens." +
						" For file name searching, the last token is used for prefix matching (i.e. \"bat c\" matches " +
						"\"bat cave\" but not \"batman car\")."
			};
			pSearchMode = new ParameterSimple("searchMode"){
				Label = "Search mode",
				Notes = "The search mode (filename, filename_and_content, or deleted_filename)." +
						" Note that searching file content is only available for Dropbox Business accounts.",
				UiType = eParameterExUIType.RadioButton,
				DefaultValue = "filename",
				InitialUIValue = "filename",
			}.SetPossibleValues(new[] { "filename", "filename_and_content", "deleted_filename" })
			 .SetValidateAgainstPossibleVals();
			pFileStatus = new ParameterSimple("fileStatus")
			{
				Label = "File status",
				Notes = "Restricts search to the given file status.",
				UiType = eParameterExUIType.RadioButton,
				DefaultValue = "active",
				InitialUIValue = "active",
			}.SetPossibleValues(new[] { "active", "deleted" })
			 .SetValidateAgainstPossibleVals();
			pFilenameOnly = new ParameterSimple("filenameOnly")
			{
				Label = "Filename only",
				Notes = "Restricts search to only match on filenames.",
				Type = eInputParameterType.Boolean,
				DefaultValue = false.ToString(),
				InitialUIValue = false.ToString(),
			};
			// A free string. SearchV2 splits it on commas and trims each piece, so "pdf, xlsx"
			// becomes ["pdf","xlsx"].
			pFileExtensions = new ParameterSimple("fileExtensions")
			{
				Label = "File extensions",
				Notes = "Restricts search to only the extensions specified. List of strings. e.g pdf or pdf,xlsx. Only supported for active files.",
				Type = eInputParameterType.String
			};
			pFileCategories = new ParameterSimple("fileCategories")
			{
				Label = "File categories",
			};
			// Outside IsInSense the categories are offered as check boxes with a fixed set of
			// values; inside it they are a free comma-separated string. In both cases SearchV2
			// splits the current value on commas.
			if (!ConnectorContext.IsInSense)
			{
				pFileCategories.Notes = "Restricts search to only the file categories specified. Only supported for active files.";
				pFileCategories.UiType = eParameterExUIType.CheckBox;
				pFileCategories.SetPossibleValues(new[] { "image", "document", "pdf", "spreadsheet", "presentation", "audio", "video", "folder", "paper", "others" });
			}
			else
			{
				pFileCategories.Type = eInputParameterType.String;
				pFileCategories.Notes = "Restricts search to only the file categories specified (comma separated list). " +
										"Categories: 'image', 'document', 'pdf', 'spreadsheet', 'presentation', audio', 'video', 'folder', 'paper', 'others'. Only supported for active files.";
			}
			pDirectOnly = new ParameterSimple("directOnly")
			{
				Label = "Direct only",
				Notes = "If this is checked, links to parent folders will not be included.",
				Type = eInputParameterType.Boolean,
				DefaultValue = false.ToString(),
				InitialUIValue = false.ToString(),
			};

			// WriteAuthCheckTable fills the two schema columns. "true" in the authenticated column
			// marks a working connection, and error_message carries the reason otherwise.
			ts.AddTableDefinition("CanAuthenticate")
				.SetIsConnectionCheckTable("authenticated", "true", "error_message")
				.AsRequired(pOAuth2)
				.SetNotes(CONSTS.BUILD_CAN_AUTH_DESCRIPTION_MULTIPLE_REVOKE_URLS(GetRevokeAccessUrlList()))
				.SetSchema(new List<string> { "authenticated", "error_message" });


			// Fixed schemas come from SELS. The same selector lists are passed to
			// ConvertToDataTable when responses are written, so the declared columns and the
			// output columns stay in step.
			ts.AddTableDefinition("AccountInfo")
				.AsRequired(pOAuth2)
				.SetNotes("Returns the currently authenticated user's information.")
				.SetSchemaColumnsFixed(SELS.AccountInfo);

			// Uses the same endpoint as AccountInfo, but the converted XML is returned whole
			// instead of being projected into columns.
			ts.AddTableDefinition("AccountInfoRawXML")
				.SetIsRaw(TableDefinition.eRawDataType.XML)
				.AsRequired(pOAuth2)
				.SetNotes("Returns the currently authenticated user's information as XML.");

			ts.AddTableDefinition("Usage")
				.AsRequired(pOAuth2)
				.SetNotes("Returns the usage information in bytes for the currently authenticated user.")
				.SetSchemaColumnsFixed(SELS.Usage);

			ts.AddTableDefinition("ListSharedLinks")
				.AsRequired(pOAuth2)
				.AsOptional(pDropboxPath, pDirectOnly)
				.SetNotes("Lists the shared links for your Dropbox account.")
				.SetSchemaColumnsFixed(SELS.ListSharedLinks);

			ts.AddTableDefinition("List")
				.AsRequired(pOAuth2)
				.AsOptional(pDropboxFolder, pRecursive, pIncludeDeleted)
				.SetNotes("Lists the contents (files and subfolders) of a folder in your Dropbox account.")
				.SetSchemaColumnsFixed(SELS.List);

			ts.AddTableDefinition("Metadata")
				.AsRequired(pOAuth2, pDropboxPath)
				.AsOptional(pIncludeMediaInfo)
				.SetNotes("Returns the metadata for a file or folder.<br />" +
						  "<br />" +
						  "<strong>Note: Metadata for the root folder is unsupported.</strong>")
				.SetSchemaColumnsFixed(SELS.Metadata);


			ts.AddTableDefinition("Revisions")
				.AsRequired(pOAuth2, pDropboxFile)
				.AsOptional(pRevisionsLimit)
				.SetNotes("Returns revisions of a file.")
				.SetSchemaColumnsFixed(SELS.CommonFile);


			// Uses the older search endpoint, which pages by a numeric start offset. SearchV2
			// below pages by a cursor instead, and both share the SELS.Search schema.
			ts.AddTableDefinition("Search")
				.AsRequired(pOAuth2, pSearchQuery)
				.AsOptional(pSearchFolder, pSearchMode)
				.SetNotes("DEPRECATED, please migrate to SearchV2 table. Searches for files and folders. " +
						  "Returns a maximum of 10,000 results.<br />" +
						  "<br />" +
						  "<strong>Note: Searching file content is only available for Dropbox Business accounts.</strong>")
				.SetSchemaColumnsFixed(SELS.Search);

			ts.AddTableDefinition("SearchV2")
				.AsRequired(pOAuth2, pSearchQuery)
				.AsOptional(pSearchFolder, pFileStatus, pFilenameOnly, pFileExtensions, pFileCategories)
				.SetNotes("Searches for files and folders. " +
						  "Returns a maximum of 10,000 results.<br />" +
						  "<br />" +
						  "<strong>Note: Searching file content is only available for Dropbox Business accounts.</strong>")
				.SetSchemaColumnsFixed(SELS.Search);

			// In a gRPC context the content is streamed through a handler; otherwise the response
			// stream is written directly.
			ts.AddTableDefinition("GetRawFileAsBinary")
				.SetIsRaw(TableDefinition.eRawDataType.Binary)
				.AsRequired(pOAuth2, pDropboxPath)
				.SetNotes("Returns the raw contents of a file.<br /><br />" +
						  "Could be used, for example, to load a QVD file into GarvovexView or SelneTro.");

			ts.AddTableDefinition("GetRawFileAsText")
				.SetIsRaw(TableDefinition.eRawDataType.Text)
				.AsRequired(pOAuth2, pDropboxPath)
				.SetNotes("Returns the raw contents of a file as text.<br /><br />" +
						  "Could be used, for example, to load CSV or XML file into GarvovexView or SelneTro.");


			// Reads a local file, so it requires the local-path permission check in UploadFile.
			// The schema is shared with Revisions and DownloadFile.
			ts.AddTableDefinition("UploadFile")
				.AsRequired(pOAuth2, pLocalPath, pDropboxUploadPath)
				.AsOptional(pMode, pAutoRename, pMute)
				.AddSpecialTableRequirements(eSpecialTableRequirement.MustStartWithLoadStatement)
				.SetNotes("Uploads a file to Dropbox. Note - this may overwrite any file already in the same location, depending on the mode used.")
				.SetSchemaColumnsFixed(SELS.CommonFile);

			ts.AddTableDefinition("DownloadFile")
				.AsRequired(pOAuth2, pDropboxPath, pLocalDownloadPath)
				.AddSpecialTableRequirements(default(eSpecialTableRequirement))
				.SetNotes("Downloads a file from Dropbox. Note this will overwrite any local file in the same location.")
				.SetSchemaColumnsFixed(SELS.CommonFile);

			// Store is declared only in the IsInSense context. Data written to it is uploaded to
			// the path given by the upload path parameter.
			if (ConnectorContext.IsInSense)
			{
				ts.AddTableDefinition("Store")
					.AsRequired(pOAuth2, pDropboxUploadPath)
					.SetIsRaw(TableDefinition.eRawDataType.Binary);
			}
		}

		/// <summary>
		/// Per-request options passed as an opaque object through MakePostRequest and read back in
		/// OnConfigureRequest. A field left at its default leaves the request unchanged.
		/// </summary>
		internal class State
		{
			/// <summary>
			/// When both SendJson and SendOctetStream are true, SendJson wins because it is tested
			/// first.
			/// </summary>
			public bool SendJson { get; set; }
			public bool SendOctetStream { get; set; }
			/// <summary>
			/// A complete "Name: value" header line, such as "Dropbox-API-Arg: {json}".
			/// </summary>
			public string Header { get; set; }
			/// <summary>
			/// A start offset for a Range request. Zero, the default, sends no Range header.
			/// </summary>
			public long FromBytes { get; set; }
		}

		/// <summary>
		/// Ignores any state that is not a State, including null, so requests made without options
		/// go out unchanged.
		/// </summary>
		private void OnConfigureRequest(object sender, HttpHelperBeforeRequestEventArgs e)
		{
			if (e.State is State state)
			{
				if (state.SendJson)
				{
					e.WebRequest.ContentType = "application/json";
				}
				else if (state.SendOctetStream)
				{
					e.WebRequest.ContentType = "application/octet-stream";
				}

				if (!string.IsNullOrEmpty(state.Header))
				{
					// WebHeaderCollection.Add(string) parses the "name: value" form, which is why
					// Header holds the whole line.
					e.WebRequest.Headers.Add(state.Header);
				}

				if (state.FromBytes > 0)
				{
					// AddRange with one offset asks for the bytes from that offset to the end, for
					// example from 1048576 onward.
					e.WebRequest.AddRange(state.FromBytes);
				}
			}
		}

		/// <summary>
		/// Returns a new exponential-backoff strategy whose callback decides, for each failed
		/// request, whether to retry and how long to wait. defaultWait is the backoff value the
		/// strategy supplies.
		/// </summary>
		private IRetryWebRequestStrategy CreateRetryStrategy()
		{
			return WaitRetryStrategy.GetExponentialBackoffStrategy((wed, defaultWait) =>
			{
				switch (wed.StatusCode)
				{
					// Bad input, a bad or expired token and missing authorisation would fail again
					// unchanged, so these codes are not retried.
					case 400:
					case 401:
					case 403:
					{
						// Bad input parameter/Bad or expired token/Missing authorisation
						return RetryDetails.NoRetry;
					}
					case 429:
					{
						// The Retry-After header is read as whole seconds and capped by
						// RetryWaitLimiter. A missing header makes int.Parse throw, and so does a
						// non-integer value; both fall back to defaultWait after a warning is
						// logged.
						try
						{
							return RetryDetails.RetryAfter(
								TimeSpan.FromSeconds(
									RetryWaitLimiter.Limit(int.Parse(wed.ResponseHeader("Retry-After")), Logger)));
						}
						catch (Exception e)
						{
							Logger.Warn(this, "Request failure, exception during retry header parsing: " + e.Message);
							return RetryDetails.RetryAfter(defaultWait);
						}
					}
					// Server-side and gateway errors are treated as temporary and retried with the
					// backoff wait.
					case 500:
					case 502:
					case 503:
					case 504:
					{
						return RetryDetails.RetryAfter(defaultWait);
					}
					default:
					{
						// The failure summary text is searched for each RetryScenarios entry. Only
						// a match leads to a retry.
						var asSummaryString = wed.GetAsSummaryString(", ");
						foreach (var retryScenario in RetryScenarios)
						{
							if (asSummaryString.Contains(retryScenario))
							{
								return RetryDetails.RetryAfter(defaultWait);
							}
						}

						return RetryDetails.NoRetry;
					}
				}
			});
		}

		/// <summary>
		/// Entry point for every table request. It snapshots the inputs, checks that a token is
		/// present, builds the token holder and dispatches on the exact table name.
		/// </summary>
		protected override void onRequestTable(RequestPackage r)
		{
			// ---------------------------------------------------------
			// Pull the parameters out and do basic validation.
			// ---------------------------------------------------------

			var inputs = new Inputs();
			// Values are copied into a per-request Inputs object inside the callback. The rest of
			// the method reads only that copy, not the shared parameter fields.
			tableSet.ValidateAndUpdateParameterCurrentValuesThreadSafe(r, () =>
			{
				inputs.refresh_token = pOAuth2.RefreshToken;
				inputs.access_token = pOAuth2.AccessToken;
				inputs.dropboxPath = pDropboxPath.CurrentValue;
				inputs.dropboxUploadPath = pDropboxUploadPath.CurrentValue;
				inputs.dropboxFolder = pDropboxFolder.CurrentValue;
				inputs.recursive = pRecursive.CurrentValueAsBool();
				inputs.includeMediaInfo = pIncludeMediaInfo.CurrentValueAsBool();
				inputs.includeDeleted = pIncludeDeleted.CurrentValueAsBool();
				inputs.localPath = pLocalPath.CurrentValue;
				inputs.localDownloadPath = pLocalDownloadPath.CurrentValue;
				inputs.mode = pMode.CurrentValue;
				inputs.autoRename = pAutoRename.CurrentValueAsBool();
				inputs.mute = pMute.CurrentValueAsBool();
				inputs.dropboxFile = pDropboxFile.CurrentValue;
				inputs.revisionsLimit = pRevisionsLimit.CurrentValueAsInt();
				inputs.searchFolder = pSearchFolder.CurrentValue;
				inputs.searchQuery = pSearchQuery.CurrentValue;
				inputs.searchMode = pSearchMode.CurrentValue;
				inputs.directOnly = pDirectOnly.CurrentValueAsBool();
				inputs.fileStatus = pFileStatus.CurrentValue;
				inputs.fileExtensions = pFileExtensions.CurrentValue;
				inputs.fileCategories = pFileCategories.CurrentValue;
				inputs.filenameOnly = pFilenameOnly.CurrentValueAsBool();
			});

			// The token check applies only to tables that use the token parameter. A balloon is
			// shown, and for CanAuthenticate processing continues so that a "false" row can be
			// written; every other table throws.
			if (string.IsNullOrEmpty(inputs.refresh_token) &&
				string.IsNullOrEmpty(inputs.access_token) &&
				tableSet.ContainsTableAndParameter(r.TableName, pOAuth2))
			{
				HostServices.AttemptToShowUserBalloon(Name + " not authenticated.");
				if (!r.TableName.EXT_AreSameLetters("CanAuthenticate", true))
				{
					throw new APIConnectorException("No refresh_token or access_token found for " + Name, this);
				}
			}

			// A refresh token takes precedence, and the holder then gets no access token. If both
			// are empty the holder ends up with an empty access token, which WriteAuthCheckTable
			// reports as unauthenticated.
			if (!string.IsNullOrEmpty(inputs.refresh_token))
			{
				inputs.Token = new DropboxTokenHolder(inputs.refresh_token, null);
			}
			else
			{
				inputs.Token = new DropboxTokenHolder(null, inputs.access_token);
			}

			// True only in a preview run inside IsInSense. It caps page sizes and total rows in
			// the paged tables and the revisions limit.
			var isSensePreview = r.Environment == eEnvironment.Preview && ConnectorContext.IsInSense;

			switch (r.TableName)
			{
				case "CanAuthenticate":
				{
					WriteAuthCheckTable(r, inputs.Token);
					break;
				}

				case "AccountInfo":
				{
					// Called without a body or state, so no JSON content type is set for this
					// request.
					var outputJSON = RequestJson($"{ApiRoot}/2/users/get_current_account", inputs.Token, r.TableName);
					WriteSingleTable(r, outputJSON, "//DATA", SELS.AccountInfo);
					break;
				}

				case "AccountInfoRawXML":
				{
					var outputJSON = RequestJson($"{ApiRoot}/2/users/get_current_account", inputs.Token, r.TableName);
					var jsonAsXml = DataHelper.ConvertJsonToXml(outputJSON);
					r.WriteRawXml(jsonAsXml.OuterXml);
					break;
				}

				case "Usage":
				{
					var outputJSON = RequestJson($"{ApiRoot}/2/users/get_space_usage", inputs.Token, r.TableName);
					WriteSingleTable(r, outputJSON, "//DATA", SELS.Usage);
					break;
				}

				case "ListSharedLinks":
				{
					// The path key is left out only when the value is null. A null path gives
					// {"direct_only":false}, while an empty string is still sent as a path.
					var body = inputs.dropboxPath != null
						? Json.ToJson(new { path = inputs.dropboxPath, direct_only = inputs.directOnly }, false)
						: Json.ToJson(new { direct_only = inputs.directOnly }, false);

					// The same endpoint serves both the first and the later pages; only the body
					// changes, to a cursor object.
					RunPagedTable(r, inputs,
						"sharing/list_shared_links", "sharing/list_shared_links",
						"//links", body, SELS.ListSharedLinks, isSensePreview);

					break;
				}

				case "List":
				{
					// A null folder becomes "", the root. include_media_info is always true here
					// because the List table does not take that parameter. The page size is either
					// the preview row limit or 2000.
					var postData = Json.ToJson(new
					{
						path = inputs.dropboxFolder ?? "",
						recursive = inputs.recursive,
						limit = isSensePreview ? CONSTS.SENSE_PREVIEW_ROW_LIMIT : Math.Min(2000, 2000),
						include_media_info = true,
						include_deleted = inputs.includeDeleted,
					}, false);

					RunPagedTable(r, inputs,
						"files/list_folder", "files/list_folder/continue",
						"//entries", postData, SELS.List, isSensePreview);

					break;
				}

				case "Metadata":
				{
					// Rejected before any request is made, since the root folder has no metadata
					// entry.
					if (string.IsNullOrEmpty(inputs.dropboxPath))
					{
						throw new APIConnectorException("Metadata for the root folder is unsupported.", this);
					}

					var postData = Json.ToJson(new
					{
						path = inputs.dropboxPath,
						include_media_info = inputs.includeMediaInfo,
						include_deleted = true, // not part of required parameters
					}, false);

					var outputJSON = RequestJson($"{ApiRoot}/2/files/get_metadata", inputs.Token, postData, new State { SendJson = true }, r.TableName);
					WriteSingleTable(r, outputJSON, "//DATA", SELS.Metadata);

					break;
				}

				case "Revisions":
				{
					var path = inputs.dropboxFile;
					// A limit above the preview row limit is replaced by that limit in a preview
					// run. Smaller limits pass unchanged, and a null limit compares false, so it
					// also passes unchanged.
					var limit = isSensePreview && inputs.revisionsLimit > CONSTS.SENSE_PREVIEW_ROW_LIMIT
									? CONSTS.SENSE_PREVIEW_ROW_LIMIT
									: inputs.revisionsLimit;

					var postData = Json.ToJson(new { path, limit }, false);
					var outputJSON = RequestJson($"{ApiRoot}/2/files/list_revisions", inputs.Token, postData, new State { SendJson = true }, r.TableName);

					// All requested revisions come back in one response, so a single write of the
					// entries nodes is enough.
					WriteSingleTable(r, outputJSON, "//entries", SELS.CommonFile);
					break;
				}

				case "Search":
				{
					Search(r, inputs, isSensePreview);
					break;
				}

				case "SearchV2":
				{
					SearchV2(r, inputs, isSensePreview);
					break;
				}

				case "GetRawFileAsBinary":
				{
					GetRawFileAsBinary(r, inputs);
					break;
				}

				case "GetRawFileAsText":
				{
					GetRawFileAsText(r, inputs);
					break;
				}

				case "UploadFile":
				{
					UploadFile(r, inputs);
					break;
				}

				case "Store":
				{
					Store(r, inputs);
					break;
				}

				case "DownloadFile":
				{
					DownloadFile(r, inputs);
					break;
				}

				// Reached for any name without a case, including Store when the table set never
				// declared it.
				default:
					throw new APIConnectorUnsupportedTableException(this, r.TableName);
			}
		}

		/// <summary>
		/// Converts the JSON to XML, selects the nodes and projects them through the selectors into
		/// one DataTable written as a single result. The table is disposed once it has been
		/// written.
		/// </summary>
		private void WriteSingleTable(RequestPackage r, string json, string nodeSelector, List<Selector> sels)
		{
			var root = DataHelper.ConvertJsonToXml(json);
			var nodes = root.SafeSelectNodes(nodeSelector);
			using (var dataTable = DataHelper.ConvertToDataTable(nodes, sels))
			{
				r.WriteSingle(dataTable);
			}
		}

		/// <summary>
		/// The first request posts postData to url. Each later request posts only {"cursor": ...}
		/// to urlPaging. The loop stops when has_more is not true, the run is cancelled or the row
		/// cap is reached, and because the cap is checked between pages the total may exceed it by
		/// up to one page.
		/// </summary>
		private void RunPagedTable(RequestPackage r, Inputs i, string url, string urlPaging, string nodeSelectorXPatch, string postData,
			List<Selector> sels, bool isSensePreview)
		{
			// The page number is used only in the progress text.
			ulong pageNumber = 1;
			ulong totalRowsWritten = 0;
			ulong maxRowsToWrite = isSensePreview ? (ulong)CONSTS.SENSE_PREVIEW_ROW_LIMIT : ulong.MaxValue;
			r.Progress.Set(0, 0, $"Downloading page {pageNumber}");
			var outputJSON = RequestJson($"{ApiRoot}/2/" + url, i.Token, postData, new State { SendJson = true }, r.TableName);

			bool hasMore = WriteListData(r, outputJSON, out string cursorValue, nodeSelectorXPatch, sels, ref totalRowsWritten);
			while (hasMore && !r.Progress.Cancelled && totalRowsWritten < maxRowsToWrite)
			{
				pageNumber++;

				r.Progress.Set(0, 0, $"Downloading page {pageNumber}");

				postData = Json.ToJson(new { cursor = cursorValue }, false);

				outputJSON = RequestJson($"{ApiRoot}/2/" + urlPaging, i.Token, postData, new State { SendJson = true }, r.TableName);

				hasMore = WriteListData(r, outputJSON, out cursorValue, nodeSelectorXPatch, sels, ref totalRowsWritten);
			}
		}

		/// <summary>
		/// Writes one page and returns whether another exists. The cursor is the first "cursor"
		/// element anywhere in the document, or null when there is none.
		/// </summary>
		private bool WriteListData(RequestPackage r, string json, out string cursorValue, string nodeSelectorXPatch, List<Selector> sels, ref ulong totalWritten)
		{
			var doc = DataHelper.ConvertJsonToXml(json);
			var nodes = doc.SafeSelectNodes(nodeSelectorXPatch);
			cursorValue = doc.SelectSingleNode("//cursor")?.InnerText;
			using (var dataTable = DataHelper.ConvertToDataTable(nodes, sels))
			{
				r.Write(dataTable);
				// Row counts are added after each write, so RunPagedTable sees the running total
				// when it checks the cap.
				totalWritten += (uint)dataTable.Rows.Count;
			}

			// Looks only at has_more directly under the DATA root. A missing node gives null,
			// which is not "true", so paging ends.
			return doc.SelectSingleNode("DATA/has_more")?.InnerText?.ToLower() == "true";
		}

		/// <summary>
		/// Pages the older search endpoint by a start offset rather than a cursor. Each request
		/// repeats the full query with the current start, and the loop conditions match those of
		/// RunPagedTable.
		/// </summary>
		private void Search(RequestPackage r, Inputs i, bool isSensePreview)
		{
			bool more = false;
			ulong dataStart = 0;
			ulong pageNumber = 1;
			ulong totalRowsWritten = 0;
			ulong maxRowsToWrite = isSensePreview ? (ulong)CONSTS.SENSE_PREVIEW_ROW_LIMIT : ulong.MaxValue;

			do
			{
				var postData = Json.ToJson(new
				{
					path = i.searchFolder ?? "",
					query = i.searchQuery,
					start = dataStart,
					max_results = isSensePreview ? CONSTS.SENSE_PREVIEW_ROW_LIMIT : 1000,
					// Dropbox limits responses to 10,000 results.
					// The Dropbox API states 1,000 as the max throughput but we think max_results = 1000 maps tp this
					mode = i.searchMode
				}, false);

				r.Progress.Set(0, 0, $"Downloading page {pageNumber}");

				var outputJSON = RequestJson($"{ApiRoot}/2/files/search", i.Token, postData, new State { SendJson = true }, r.TableName);

				var doc = DataHelper.ConvertJsonToXml(outputJSON);

				var nodes = doc.SafeSelectNodes("//matches");

				// if start + max_results is greater than 10,000 Dropbox will return an error.
				// the has_more flag is sad to be unreliable so added extra checking around the start value
				more = HasMore(doc) && UpdateStart(doc, ref dataStart);

				// Rows are written after the continuation decision, so the last page is always
				// written.
				using (var dataTable = DataHelper.ConvertToDataTable(nodes, SELS.Search))
				{
					r.Write(dataTable);
					totalRowsWritten = totalRowsWritten + (uint)dataTable.Rows.Count;
				}

				pageNumber++;

			} while (more && !r.Progress.Cancelled && totalRowsWritten < maxRowsToWrite);
		}

		/// <summary>
		/// A dictionary is used instead of an anonymous type because the category and extension
		/// keys must be left out entirely when they are empty.
		/// </summary>
		private void SearchV2(RequestPackage r, Inputs i, bool isSensePreview)
		{
			var option = new Dictionary<string, object>
			{
				["path"] = i.searchFolder ?? "",
				["max_results"] = isSensePreview ? CONSTS.SENSE_PREVIEW_ROW_LIMIT : Math.Min(1000, 1000),
			
				// Dropbox limits responses to 10,000 results.
				// The Dropbox API states 1,000 as the max throughput but we think max_results = 1000 maps tp this
				["file_status"] = i.fileStatus,
				["filename_only"] = i.filenameOnly
			};
			if (!string.IsNullOrEmpty(i.fileCategories))
			{
				// "image, pdf" becomes ["image","pdf"]. Empty pieces from a trailing comma are
				// kept as empty strings.
				option["file_categories"] =  i.fileCategories.Split(',').Select(category => category.Trim())
					.ToArray();
			}
			if (!string.IsNullOrEmpty(i.fileExtensions))
			{
				option["file_extensions"] =  i.fileExtensions.Split(',').Select(category => category.Trim())
					.ToArray();
			}
			var postData = Json.ToJson(new Dictionary<string, object>
			{
				["query"] = i.searchQuery,
				["options"] = option
			}, false);
			// search_v2 returns a cursor, so this uses the same cursor paging as List, with
			// continue_v2 for the later pages.
			RunPagedTable(r, i,
				"files/search_v2", "files/search/continue_v2",
				"//matches", postData, SELS.SearchV2, isSensePreview);
		}

		/// <summary>
		/// Returns true only for a "more" node whose text is "true" in any letter case. A missing
		/// or empty node gives false.
		/// </summary>
		private bool HasMore(XmlDocument doc)
		{
			var nodeHasMore = doc.SelectSingleNode("//more");
			return nodeHasMore != null &&
				   !string.IsNullOrEmpty(nodeHasMore.InnerText) &&
				   nodeHasMore.InnerText.ToLowerInvariant() == "true";
		}

		/// <summary>
		/// Updates start and returns true only when a numeric "start" node is found and its value
		/// is at most 9999. For example, "10000" returns false and leaves start unchanged, as does
		/// a missing or non-numeric node.
		/// </summary>
		private bool UpdateStart(XmlDocument doc, ref ulong start)
		{
			var nodeStart = doc.SelectSingleNode("//start");
			if (nodeStart != null &&
				!string.IsNullOrEmpty(nodeStart.InnerText) &&
				ulong.TryParse(nodeStart.InnerText, out ulong nodeStartValue))
			{
				if (nodeStartValue > 9999)
				{
					return false;
				}

				start = nodeStartValue;
				return true;
			}

			return false;
		}

		/// <summary>
		/// The path is sent as JSON in the Dropbox-API-Arg header and the body is left empty, which
		/// the download endpoint expects.
		/// </summary>
		private void GetRawFileAsBinary(RequestPackage r, Inputs i)
		{
			var url = $"{ContentApiRoot}/2/files/download";
			var dataBody = Json.ToJson(new { path = i.dropboxPath }, true);

			if (ConnectorContext.IsGrpc)
			{
				// In a gRPC context a streaming response object is built from the mapper and token
				// and handed to GrpcDownloadHandler, so reading happens when the host pulls data.
				var rawResponse = new DropboxStreamResponse(_httpApi, url, dataBody, i.Token, r.TableName, ConnectorContext.IsInSense);
				var grpcDownloadHandler = new GrpcDownloadHandler(rawResponse, Logger);
				r.WriteRaw(grpcDownloadHandler, "application/octet-stream");
			}
			else
			{
				// The response is not disposed here, because its stream is handed to the request
				// package to be written.
				var webResponse = _httpApi.MakePostRequest(url, i.Token, null,
					new State { Header = "Dropbox-API-Arg: " + dataBody }, null,
					TrackingInfo.Table(r.TableName));

				if (r.Environment == eEnvironment.Preview)
				{
					r.WriteRawStreamNoPreview(webResponse.Response);
				}
				else
				{
					r.WriteRawStream(webResponse.Response);
				}
			}
		}

		private void GetRawFileAsText(RequestPackage r, Inputs i)
		{
			var dataBody = Json.ToJson(new { path = i.dropboxPath }, true);

			using (var webResponce = _httpApi.MakePostRequest($"{ContentApiRoot}/2/files/download", i.Token, null, new State
			{
				Header = "Dropbox-API-Arg: " + dataBody
			}, null, TrackingInfo.Table(r.TableName)))
			{
				// Preview reads through Files.ReadFileToText with a size argument and progress
				// reporting. Non-preview runs read the whole body into one string.
				if (r.Environment == eEnvironment.Preview)
				{
					var str = Files.ReadFileToText(webResponce.Response.GetResponseStream(), 1000000L, r.Progress);
					r.WriteRaw(str, "text/plain");
				}
				else
				{
					var str = webResponce.ReadString(); // WARNING - memory hog!
					r.WriteRaw(str, "text/plain");
				}
			}
		}

		/// <summary>
		/// The upload session begins without mode, rename or mute options. Each buffer the host
		/// delivers is passed on as a byte range, and Complete finishes the session when the host
		/// signals the end.
		/// </summary>
		private void Store(RequestPackage r, Inputs i)
		{
			var sessionHandler = new UploadSessionHandler(_httpApi, DataHelper, i.Token, i.dropboxUploadPath, r.TableName, Logger);

			var handler = new GrpcUploadHandler(
				buffer => sessionHandler.WriteByteRange(buffer, buffer.Length),
				() => sessionHandler.Complete()
			);

			r.WriteRaw(handler, "application/octet-stream");
		}

		/// <summary>
		/// The permission, existence and size checks throw before any upload. Failures during the
		/// upload itself are caught and reported as an "error" row, so the table still returns a
		/// result.
		/// </summary>
		private void UploadFile(RequestPackage r, Inputs i)
		{
			HostServices.Environment.FileSystemAccess.PathPermissionChecker.ThrowExceptionIfAccessNotAllowed(i.localPath);

			if (!File.Exists(i.localPath))
			{
				throw new APIConnectorException($"File '{i.localPath}' does not exist - please check the {pLocalPath.Label} parameter.", this);
			}

			var fileInfo = new FileInfo(i.localPath);

			// For example, a 200 MB file (209,715,200 bytes) exceeds 157,286,400 and is rejected
			// with a message naming 150 MB.
			if (fileInfo.Length > MaxFileUploadSizeInBytes)
			{
				throw new APIConnectorException($"File size is greater than {MaxFileUploadSizeInMb} MB ({fileInfo.Length} bytes). " +
												"This is currently unsupported. " +
												$"Please contact us at {CONSTS.SupportLink} if you would like us to add support for uploading large files.",
												this);
			}

			using (var table = new DataTable())
			{
				table.Columns.Add("status");
				table.Columns.Add("error_message");
				try
				{
					var sessionHandler = new UploadSessionHandler(_httpApi, DataHelper,
						i.Token, i.dropboxUploadPath, i.mode, i.autoRename, i.mute, r.TableName, Logger);

					// StreamedUpload reads the local file through the session handler and reports
					// on r.Progress, which lets the cancellation check below see an early stop.
					StreamingHelper.StreamedUpload(
						sessionHandler,
						i.localPath, r.Progress);

					if (r.Progress.Cancelled)
					{
						table.Rows.Add("cancelled", string.Empty);
					}
					else
					{
						table.Rows.Add("OK", string.Empty);
					}
				}
				catch (Exception e)
				{
					// Parsed web exception details give a fuller message than e.Message, so they
					// are used when present.
					var webEx = WebExceptionDetails.FindAndParseWebException(e);
					if (webEx != null)
					{
						table.Rows.Add("error", webEx.GetAsSummaryString(", "));
					}
					else
					{
						table.Rows.Add("error", e.Message);
					}
				}

				r.WriteSingle(table);
			}
		}

		/// <summary>
		/// Writes the whole downloaded body to the local path, replacing any existing file. It then
		/// returns one metadata row taken from the JSON in the dropbox-api-result response header.
		/// </summary>
		private void DownloadFile(RequestPackage r, Inputs i)
		{
			HostServices.Environment.FileSystemAccess.PathPermissionChecker.ThrowExceptionIfAccessNotAllowed(i.localDownloadPath);

			var dataBody = Json.ToJson(new { path = i.dropboxPath }, true);

			using (var webResponce = _httpApi.MakePostRequest($"{ContentApiRoot}/2/files/download", i.Token, null, new State
			{
				Header = "Dropbox-API-Arg: " + dataBody
			}, null, TrackingInfo.Table(r.TableName)))
			{
				// The whole file is held in memory before it is written, so memory use grows with
				// the file size.
				var responseContent = webResponce.ReadBytes(); // WARNING - memory hog!
				File.WriteAllBytes(i.localDownloadPath, responseContent);

				var dropboxHeader = webResponce.ResponseHeader("dropbox-api-result");
				var xmlDoc = DataHelper.ConvertJsonToXml(dropboxHeader);
				var nodes = xmlDoc.SafeSelectNodes("//DATA");
				using (var dataTable = DataHelper.ConvertToDataTable(nodes, SELS.CommonFile))
				{
					r.WriteSingle(dataTable);
				}
			}
		}

		/// <summary>
		/// Checks the connection by fetching the current account. The result is "true" only when an
		/// account_id element with text is found, and any exception becomes a "false" row carrying
		/// the message plus any web exception summary.
		/// </summary>
		private void WriteAuthCheckTable(RequestPackage r, DropboxTokenHolder token)
		{
			using (var table = new DataTable())
			{
				table.Columns.Add("authenticated");
				table.Columns.Add("error_message");

				if (string.IsNullOrEmpty(token.AccessToken) && string.IsNullOrEmpty(token.RefreshToken))
				{
					table.Rows.Add("false", "No refresh_token or access_token found.");
				}
				else
				{
					try
					{
						var outputJson = RequestJson($"{ApiRoot}/2/users/get_current_account", token, r.TableName);
						// Converted with a "root" element name, and "//account_id" matches at any
						// depth, so the exact structure of the response does not matter.
						var xmlDoc = Json.JsonToXml(outputJson, "root");
						var node = xmlDoc.SelectSingleNode("//account_id");
						if (node != null && !string.IsNullOrEmpty(node.InnerText))
						{
							table.Rows.Add("true", "NA");
						}
						else
						{
							table.Rows.Add("false", "Can't retrieve account info");
						}
					}
					catch (Exception e)
					{
						var errMessage = e.Message;
						var webEx = WebExceptionDetails.FindAndParseWebException(e);
						if (webEx != null)
						{
							errMessage += ", " + webEx.GetAsSummaryString(", ");
						}

						table.Rows.Add("false", errMessage);
					}
				}

				r.WriteSingle(table);
			}
		}

		private string RequestJson(string url, DropboxTokenHolder token, string tableName)
		{
			return RequestJson(url, token, null, null, tableName);
		}

		private string RequestJson(string url, DropboxTokenHolder token, object enclosedEntity, object state, string tableName)
		{
			return RequestJson(_httpApi, url, token, enclosedEntity, state, tableName);
		}

		/// <summary>
		/// Static and internal so that other types can make the same JSON call with their own
		/// mapper. The response is read in full before disposal, and ".tag" is rewritten to "tag"
		/// because an XML element name cannot begin with a dot.
		/// </summary>
		internal static string RequestJson(DropboxOAuthHttpRequestMapper httpApi, string url, DropboxTokenHolder token, object enclosedEntity, object state, string tableName)
		{
			using (var webResponce = httpApi.MakePostRequest(url, token, enclosedEntity, state, null, TrackingInfo.Table(tableName)))
			{
				return webResponce.ReadString().Replace(".tag", "tag");
			}
		}

		/// <summary>
		/// For a DateTime column of a known table, returns timestamp, date and time field
		/// expressions. A value shaped like YYYY-MM-DDThh:mm:ss... gives left(...,10) as the date
		/// and mid(...,12,8) as the time. Other columns return null, and SingleOrDefault throws if
		/// two DateTime selectors share the name.
		/// </summary>
		public override string[] GetAdditionalFields(string tableName, string columnName, string qualifier)
		{
			// Only datetime columns currently
			if (SELS.TableToSelector.ContainsKey(tableName) &&
				SELS.TableToSelector[tableName].SingleOrDefault(x => x.Name == columnName && x.Type == eDataType.DateTime) !=
				null)
			{
				return new[]
				{
					GetAdditionalFieldsHelper.Timestamp($"left({columnName}, 10) & ' ' & mid({columnName}, 12, 8)", "YYYY-MM-DD hh:mm:ss", qualifier, columnName),
					GetAdditionalFieldsHelper.Date($"left({columnName}, 10)", "YYYY-MM-DD", qualifier, columnName),
					GetAdditionalFieldsHelper.Time($"mid({columnName}, 12, 8)", "hh:mm:ss", qualifier, columnName)
				};
			}

			return null;
		}

		public override IRequiredPermissions GetRequiredPermissions()
		{
			// The OAuth URLs are deduplicated first, then both API roots are added if they are not
			// already listed.
			return new SimpleRequiredPermissionsList(_oauth2Implementation.GetOAuthUrls().Distinct().ToArray())
				.AddIfNotPresent(ApiRoot)
				.AddIfNotPresent(ContentApiRoot);
		}

		public override IEnumerable<UsefulLink> GetRevokeAccessUrlList()
		{
			return UsefulLink.Single("https://www.dropbox.com/account/connected_apps");
		}

		public override IEnumerable<UsefulLink> GetAPIDocs()
		{
			return UsefulLink.Single("Core API", "https://www.dropbox.com/developers/documentation/http/documentation");
		}

		public override IEnumerable<UsefulLink> GetAPITermsOfUse()
		{
			return UsefulLink.Single("Dropbox Developer Terms and Conditions", "https://www.dropbox.com/developers/reference/tos");
		}

		public override IEnumerable<UsefulLink> GetAPIChangeLog()
		{
			return UsefulLink.Single("Developer Blog", "https://blogs.dropbox.com/developers/");
		}
		public override ePriceBand GetPriceBand() => ePriceBand.Medium;

		/// <summary>
		/// A per-request snapshot of the parameter values taken in onRequestTable. Token is filled
		/// in afterwards from the two raw token strings.
		/// </summary>
		private class Inputs
		{
			internal string access_token;
			internal DropboxTokenHolder Token;
			internal string refresh_token;
			internal string dropboxPath;
			internal string dropboxUploadPath;
			internal string dropboxFolder;
			internal string localPath;
			internal string localDownloadPath;
			internal string mode;
			internal string dropboxFile;
			internal string searchFolder;
			internal string searchQuery;
			internal string searchMode;
			internal string fileStatus;
			internal string fileCategories;
			internal string fileExtensions;
			internal bool recursive;
			internal bool includeMediaInfo;
			internal bool includeDeleted;
			internal bool autoRename;
			internal bool mute;
			internal bool directOnly;
			internal bool filenameOnly;

			/// <summary>
			/// Nullable, so an unset limit can still reach the Revisions comparison, which treats
			/// null as not over the cap.
			/// </summary>
			internal int? revisionsLimit;
		}
	}
}
