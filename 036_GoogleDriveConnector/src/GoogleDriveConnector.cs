/*
 * Exposes Google Drive and Google Sheets as a set of named tables. PopulateTableSet builds the
 * OAuth2 helper and the parameter objects and registers each table. onRequestTable copies the
 * current parameter values into an Inputs object, then WriteTable dispatches on the table name.
 * Listing tables go through WriteLoopedTableApiV2, which follows nextPageToken page by page, while
 * single-object and sheet-value tables turn one JSON response into a DataTable via XML. Most calls
 * wait first on a throttler keyed by a hash of the refresh token, and upload requests pass a
 * CreateFileState so HttpHelper_ConfigureRequest can set the Content-Type.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Xml;
using GoogleDriveConnector.GoogleDriveUpload;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.GrpcSupport;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2.OAuth2Implementations;
using APIConnectorInterfaces.HTTP_and_Authorisation.Retry;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.Tables_and_Data.Parameters;
using APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules;
using APIConnectorInterfaces.Tables_and_Data.Sels;
using APIConnectorInterfaces.SynchronisationAndThrottling.Throttling;
using APIConnectorInterfaces.RawResponse;
using IRequiredPermissions = APIConnectorInterfaces.Interfaces.Connector_Interfaces.IRequiredPermissions;

namespace GoogleDriveConnector
{
	/// <summary>
	/// State set in PopulateTableSet (the OAuth2 helper, implementation and parameter objects) is
	/// read by every later request, so PopulateTableSet has to run before onRequestTable or those
	/// fields are still null.
	/// </summary>
	public class GoogleDriveConnector : APIConnectorBase, ICanRunCommand
	{
		/// <summary>
		/// Per-request copy of parameter values, filled inside the thread-safe validation callback,
		/// so later steps read this copy rather than the shared parameter objects, whose current
		/// values another request may change.
		/// </summary>
		class Inputs
		{
			internal string driveId;
			internal string folderId;
			internal string fileQuery;
			internal string spreadsheetQuery;
			internal string exportPath;
			internal string CSVCreateFilePath;
			internal string filePathUpload;
			internal string fileNameSpreadsheet;
			internal string fileName;
			internal string refresh_token;
			internal string fileId;
			internal string spreadsheetKey;
			internal string gidOverride;
			internal string worksheetKey;
			internal string targetPath;
			internal string valueRenderOption;
			internal string range;
			internal string datetimeRenderOption;
			/// <summary>
			/// Nullable; when it holds no value, WriteSheetValueTable removes no rows.
			/// </summary>
			internal int? skipFirstXRows;
			/// <summary>
			/// When true, WriteSheetValueTable keeps the first sheet row as data and names the
			/// columns Column1, Column2 and so on instead of taking names from that row.
			/// </summary>
			internal bool generateNumberedColumns;
		}

		/// <summary>
		/// Request state passed to MakeRequestWithRefreshToken; HttpHelper_ConfigureRequest reads
		/// contentType from it to set the outgoing Content-Type, e.g. text/csv for spreadsheet
		/// uploads or application/json for the metadata PATCH.
		/// </summary>
		class CreateFileState
		{
			internal string contentType;
		}

		/// <summary>
		/// Turned by Throttling.MsFromMaxCallsPerSecond into the minimum gap between requests held
		/// in MsBetweenReqs.
		/// </summary>
		private const int MAX_CALLS_PER_SECOND = 10;

		public static readonly string API_ROOT_DRIVE_V2 = "https://www.googleapis.com/drive/v2";
		private static readonly string API_ROOT_UPLOAD_V2 = "https://www.googleapis.com/upload/drive/v2";
		private static readonly string API_ROOT_SPREADSHEET_V4 = "https://sheets.googleapis.com/v4/spreadsheets";

		/// <summary>
		/// The v3 roots appear in this class in GetRequiredPermissions alongside the v2 and v4
		/// roots that build request URLs.
		/// </summary>
		public static readonly string API_ROOT_DRIVE_V3 = "https://www.googleapis.com/drive/v3";
		public static readonly string API_ROOT_UPLOAD_V3 = "https://www.googleapis.com/upload/drive/v3";

		/// <summary>
		/// Used as the exception message when a Wsp table cannot resolve a file name to a Drive ID.
		/// </summary>
		private const string FileNotFound = "NotFound";

		private ParameterSimple pFileQuery;
		private ParameterSimple pSpreadsheetQuery;
		private ParameterSimple pExportPath;
		private ParameterSimple pCSVFilePathForUpload;
		private ParameterSimple pFilePathForUpload;
		private ParameterSimple pFileNameSpreadsheet;
		private ParameterSimple pFileName;
		private ParameterSimple pFileId;
		private ParameterSimple pSpreadsheet;
		private ParameterSimple pGID;
		private ParameterSimple pWorkSheetKey;
		private ParameterSimple pTargetPath;
		private ParameterSimple pDriveId;
		private ParameterSimple pFolderId;
		private ParameterSimple pSkipFirstXRows;
		private ParameterSimple pGenerateNumberedColumns;
		private ParameterSimple pValueRenderOption;
		private ParameterSimple pRange;
		private ParameterSimple pDateTimeRenderOption;

		/// <summary>
		/// Shared helper for authenticated calls, built once in PopulateTableSet with the
		/// content-type hook and retry strategy attached, and used by most table writers.
		/// </summary>
		private IOAuth2WithRefreshTokenAPIHelper _oauth2ApiHelper;

		/// <summary>
		/// Holds the OAuth2 refresh token; onRequestTable copies its RefreshToken into Inputs.
		/// </summary>
		private ParameterOAuth2Token pOAuth2;

		private GoogleOAuth2Implementation _oauth2Implementation;

		/// <summary>
		/// Static, so every instance uses the same gap; GetCallThrottler pairs it with a per-token
		/// key.
		/// </summary>
		private static readonly int MsBetweenReqs = Throttling.MsFromMaxCallsPerSecond(MAX_CALLS_PER_SECOND);

		/// <summary>
		/// Substrings searched for in the summary of a failed request; a match makes
		/// CreateRetryStrategy retry after the default wait.
		/// </summary>
		private static readonly string[] RetryScenarios = new[]{"An error occurred while sending the request", "Address not available", "Resource temporarily unavailable", "The operation has timed out"};

		public override Dictionary<eConnectorVariant, string> NameMapping
		{
			get
			{
				return new Dictionary<eConnectorVariant, string>{
					{eConnectorVariant.Default, "Garvovex Google Drive & Spreadsheets Connector"},
					{eConnectorVariant.Sense, "Google Drive & Spreadsheets"},
					{eConnectorVariant.Web, "Google Drive"}};
			}
		}

		public override int Tier
		{
			get { return 1; }
		}

		public override string HelpUrl
		{
			get { return ConvertHelpIdToURL("helpid:Google_drive_connector"); }
		}

		public override string APIVersion
		{
			get { return "v2, v3, v4"; }
		}

		/// <summary>
		/// Builds the OAuth2 machinery, the parameter objects and the table definitions. Parameters
		/// are created once and attached to several tables, so every table reads the same object,
		/// and these fields are what onRequestTable later copies into Inputs.
		/// </summary>
		protected override void PopulateTableSet(TableSet ts)
		{
			//Setup OAuth:
			string clientId = HostServices.Environment.ConnectorSettings.GetClientId(ConnectorId);
			string redirectURL = HostServices.Environment.ConnectorSettings.GetRedirectUrl(ConnectorId);
			string clientSecret = HostServices.Environment.ConnectorSettings.GetClientSecret(ConnectorId);
			// The PKCE or non-PKCE instance is chosen from the connector context; both get the
			// same client credentials, redirect URL and scopes.
			bool usePkce = new GoogleUsePkceProvider().UsePkce(ConnectorContext);
			var scopes = new ScopeProvider().Get(ConnectorContext);
			if (usePkce)
			{
				_oauth2Implementation = GoogleOAuth2Implementation.CreatePkceInstance(clientId, clientSecret, redirectURL, scopes, HostServices.APICallTracker);
			}
			else
			{
				_oauth2Implementation = GoogleOAuth2Implementation.CreateNonPkceInstance(clientId, clientSecret, redirectURL, scopes, HostServices.APICallTracker);
			}
			_oauth2ApiHelper = HostServices.GetOAuth2WithRefreshTokenAPIHelper(ConnectorContext.IsInSense, _oauth2Implementation);
			// Without this hook the contentType carried in CreateFileState would be ignored.
			_oauth2ApiHelper.ConfigureRequest += HttpHelper_ConfigureRequest;
			// Calls through this helper use CreateRetryStrategy's rules to decide on retries.
			_oauth2ApiHelper.UnderlyingHttpHelper.SetRetryStrategy(CreateRetryStrategy);
			pOAuth2 = new ParameterOAuth2Token(_oauth2Implementation);

			//Define a few parameters that are used in multiple tables for consistency
			pFileId = new ParameterSimple("fileId")
			{
				Label = "File ID",
				Notes = "You should retrieve this from the " + "id" + " column of the ListFiles table.",
				ParameterMode = eInputParameterMode.Required
			};

			pFolderId = new ParameterSimple("folderId")
			{
				Label = "Folder ID / Drive ID",
				Notes = "This is the long ID in the URL when you are viewing the folder or drive in the Google Drive web site.",
				ParameterMode = eInputParameterMode.Optional
			};

			// Dropdown of drives; an empty value means My Drive and '*' means all drives, matching
			// the branches in buildListFilesQuery.
			pDriveId = new ParameterSimple("driveId")
			{
				Label = "Drive ID",
				ParameterMode = eInputParameterMode.Optional,
				UiType = eParameterExUIType.SimpleDropdown,
				PossibleValueSource = ParameterSimple.ePossibleValueSource.ListFromFile
			};

			// Outside Sense the dropdown is filled from the stored, encrypted refresh token;
			// RunCommand serves the same list from connection properties.
			if(!ConnectorContext.IsInSense)
			{
				pDriveId.PopulatePossibleValues = () =>
				{
					// Read each time the dropdown is populated, so a token saved after
					// PopulateTableSet ran is still picked up.
					string encryptedRefreshToken = Settings.GetSetting(CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_REFRESH_TOKEN, "").ToString();
					var dt = GetFoldersForDropdownParameter(encryptedRefreshToken);
					pDriveId.SetPossibleValues(dt.ToArray());
				};
			}
			pDriveId.AddValidationRule(new PopulateDropdownValidationRule());

			pFileQuery = new ParameterSimple("query")
			{
				Label = "Query",
				ParameterMode = eInputParameterMode.Optional,
				Notes =
					"Please see the help page for this connector or the notes linked from the table description to see how to construct this."
			};

			pSpreadsheetQuery = new ParameterSimple("query", "spreadsheetQuery")
			{
				Label = "Query",
				ParameterMode = eInputParameterMode.Optional,
				Notes =
					"Please see the help page for this connector or the notes linked from the table description to see how to construct this."
			};

			// Validation rejects localhost URLs for the download path.
			pExportPath = new ParameterSimple("exportPath")
			{
				Label = "Download URL",
				Notes =
					"This can be obtained from the downloadUrl column of the ListFiles table for the file you wish to access.",
				ParameterMode = eInputParameterMode.Required
			}.AddValidationRule(new BlockLocalhostUrlValidationRule(shouldBlock: true));

			// Accepted with or without a leading underscore; GetWorksheetV2 adds the underscore
			// when it is missing.
			pGID = new ParameterSimple("gidOverride")
			{
				Label = "GID Override",
				Notes =
					"If you are not getting back the worksheet expected, locate the " +
					"gid" + " parameter in the URL when viewing the worksheet online" +
					" and enter it here.",
				ParameterMode = eInputParameterMode.Optional
			};

			pSpreadsheet = new ParameterSimple("spreadsheetKey")
			{
				Label = "Spreadsheet Key",
                Notes =
					"You should retrieve this from the " +
					"key" + " column of the ListSpreadsheets table.",
				ParameterMode = eInputParameterMode.Required
			};

			// Expected as spreadsheetKey:_sheetId, the shape ListWorksheets writes into its
			// worksheetKey column.
			pWorkSheetKey = new ParameterSimple("worksheetKey")
			{
				Label = "Worksheet Key",
				Notes =
					"You should retrieve this from the " +
					"worksheetKey" + " column of the ListWorksheets table.",
				ParameterMode = eInputParameterMode.Required,

			};			

			pCSVFilePathForUpload = new ParameterSimple("filePath", "filePathCsv")
			{
				Label = "CSV File Path",
				Notes = "The local file path (including filename and extension).",
				ParameterMode = eInputParameterMode.Required
			};	

			pFilePathForUpload = new ParameterSimple("filePath", "filePathForUpload")
			{
				Label = "File Path",
				Notes = "The local file path (including filename and extension).",
				ParameterMode = eInputParameterMode.Required
			};	

			pTargetPath = new ParameterSimple("targetPath")
			{
				Label = "Target File Path (including filename)",
				Notes = "Path to download file to including directory and filename. " + CONSTS.ProductName + " must have write access to this location.",
				ParameterMode = eInputParameterMode.Required
			};

			pFileNameSpreadsheet = new ParameterSimple("fileName", "fileNameSpreadsheet")
			{
				Label = "New Spreadsheet File Name",
				ParameterMode = eInputParameterMode.Optional
			};

			pFileName = new ParameterSimple("fileName", "fileNameSpreadsheet")
			{
				Label = "File Name",
				Notes = "Name of the file to create or overwrite in Google Drive",
				ParameterMode = eInputParameterMode.Required
			};

			// URL key is generatedNumberedColumns; it defaults to false, so sheet tables take
			// column names from the first row unless it is set.
			pGenerateNumberedColumns = new ParameterSimple("generatedNumberedColumns")
			{
				Label = "Generate Numbered Columns",
				Notes = "Column names will be created as " + "Column1" + ", " + "Column2" + " etc.",
				ParameterMode = eInputParameterMode.Optional,
				Type = eInputParameterType.Boolean,
				DefaultValue = false.ToString(),
				InitialUIValue = false.ToString(),
				AdditionalUrlParameterMode = eIncludeInAdditionalUrlParametersMode.Always
			};

			// Integer count of rows removed from the top of the sheet output after any header row
			// has been taken.
			pSkipFirstXRows = new ParameterSimple("skipRows")
			{
				Label = "Skip First X Rows",
				Notes = "The number of rows specified will be excluded from the output.",
				ParameterMode = eInputParameterMode.Optional,
				Type = eInputParameterType.Integer,
			};

			// Validated against the three listed values; GetSheetValues appends the chosen value
			// to the query string as is.
			pValueRenderOption = new ParameterSimple("valueRenderOption")
			{
				Label = "Value Render Option",
				Notes = "Select how values should be represented.",
				ParameterMode = eInputParameterMode.Optional,
				UiType = eParameterExUIType.SimpleDropdown
			}.SetPossibleValues("FORMATTED_VALUE", "UNFORMATTED_VALUE", "FORMULA")
				.SetValidateAgainstPossibleVals();

			pRange = new ParameterSimple("range")
			{
				Label = "Range",
				ParameterMode = eInputParameterMode.Optional,
				Notes = "Use A1 notation e.g. " +
						"Sheet1!A1:B2" + ", " +
						"Sheet1" + " or " +
						" 'Sheet Name'!A1:B2" + "."
			};

			// The notes say it is ignored for FORMATTED_VALUE; the code still sends it on every
			// GetSheetValues call.
			pDateTimeRenderOption = new ParameterSimple("dateTimeRenderOption")
			{
				Label = "Date Time Render Option",
				Notes = "Select how dates, times and duration should be represented. Will be ignored if value render option is " +
						"FORMATTED_VALUE" + ".",
				UiType = eParameterExUIType.SimpleDropdown,				
			}.SetPossibleValues("SERIAL_NUMBER", "FORMATTED_STRING")
				.SetValidateAgainstPossibleVals();

			// Connection-check table; its check and schema come from GoogleOAuth2Implementation.
			ts.AddTableDefinition("CanAuthenticate")
				.SetIsConnectionCheckTable(GoogleOAuth2Implementation.CheckAuthTable)
				.SetSchema(GoogleOAuth2Implementation.CanAuthTableSchema)
				.AsRequired(pOAuth2)
				.SetNotes(CONSTS.BUILD_CAN_AUTH_DESCRIPTION_MULTIPLE_REVOKE_URLS(GetRevokeAccessUrlList()));

			ts.AddTableDefinition("ListSharedDrives")
				.AsRequired(pOAuth2)
				.SetNotes(@"Lists the user's shared drives.");

			ts.AddTableDefinition("ListFiles")
				.AsRequired(pOAuth2)
				.AsOptional(pDriveId, pFileQuery)
				.SetNotes(@"<a rel='noopener noreferrer' href='https://developers.google.com/drive/api/v2/ref-search-terms#operators' target='_blank'>This page</a> contains a list of powerful query operators you can use to narrow the results. A common technique is to specify " + "title='My Title'" + " or " + "title contains 'my partial title'" + " to search based on the document title.<br /><br />See the notes on the '" + pDriveId.Label + "' parameter for how to search across different drives.");

			ts.AddTableDefinition("ListFilePermissions")
				.AsRequired(pOAuth2, pFileId)
				.SetNotes(@"List the file permissions.");

			ts.AddTableDefinition("ListFileRevisions")
				.AsRequired(pOAuth2, pFileId);

			ts.AddTableDefinition("ListSpreadsheets")
				.SetNotes("See the notes on the '" + pDriveId.Label + "' parameter for how to search across different drives.")
			  .AsRequired(pOAuth2)
			  .AsOptional(pDriveId, pSpreadsheetQuery)
			  .SetNotes(@"<a rel='noopener noreferrer' href='https://developers.google.com/drive/api/v2/ref-search-terms#operators' target='_blank'>This page</a> contains a list of powerful query operators you can use to narrow the results. A common technique is to specify " + "title='My Title'" + " or " + "title contains 'my partial title'" + " to search based on the document title.<br /><br />See the notes on the '" + pDriveId.Label + "' parameter for how to search across different drives.");

			ts.AddTableDefinition("ListWorksheets")
				.AsRequired(pOAuth2, pSpreadsheet);

			// Needs a worksheetKey from ListWorksheets; the optional gid override, numbered
			// columns and row skipping feed GetWorksheetV2.
			ts.AddTableDefinition("GetWorksheetV2")
			   .AsRequired(pOAuth2, pWorkSheetKey)
			   .SetSenseParameterTypeOverride(pWorkSheetKey.Key, CONSTS.CustomSensePropertyTypes.qwcSearchControl)
			   .AsOptional(pGID, pGenerateNumberedColumns, pSkipFirstXRows)
			   .SetNotes(@"This table was originally provided to support migration away from the GetWorksheet (v1) table which has now been removed. You should now use this or the GetSheetValues table.");

			ts.AddTableDefinition("GetSheetInformation")
			  .AsRequired(pOAuth2, pSpreadsheet)
			  .SetNotes(@"Returns information about the sheets in the specified spreadsheet.");

			// Range and both render options are required here, and their values are placed
			// straight into the v4 values URL.
			ts.AddTableDefinition("GetSheetValues")
				.AsRequired(pOAuth2, pSpreadsheet, pRange, pValueRenderOption, pDateTimeRenderOption)
				.AsOptional(pGenerateNumberedColumns, pSkipFirstXRows)
				.SetNotes("Return the values on the spreadsheet within the specified range.");

			// File name and folder are optional; when either is given, WriteTable sends a second
			// PATCH request after the upload.
			ts.AddTableDefinition("CreateGoogleSpreadSheet")
				.AsRequired(pOAuth2, pCSVFilePathForUpload)
				.AddSpecialTableRequirements(eSpecialTableRequirement.AllSelectorsRequired)
				.AsOptional(pFileNameSpreadsheet, pFolderId)
				.SetNotes(@"Allows you to convert a CSV file into a Google Spreadsheet");

			ts.AddTableDefinition("UpdateGoogleSpreadSheet")
				.AsRequired(pOAuth2, pFileId, pCSVFilePathForUpload)
				.AddSpecialTableRequirements(eSpecialTableRequirement.AllSelectorsRequired)
				.SetNotes(@"Note that although this does not change the Spreadsheet/File ID it does result in a new Worksheet ID (e.g. " + "#gid=1234567" + " parameter in the URL). It will also result in a Spreadsheet with only one Worksheet (i.e. all other Worksheets will be removed).");

			// Exactly one of download URL or file ID must be supplied; GetRawRespone builds the
			// URL from whichever is set.
			ts.AddTableDefinition("GetRawFileAsText")
				.SetNotes("Returns a file as text." + "<br /><br />" + "Enter the download URL or ID for the file from the ListFiles table.")
				.SetIsRaw(TableDefinition.eRawDataType.Text)
				.AsRequired(pOAuth2)
				.AsExactlyOneOf(pExportPath, pFileId);

			ts.AddTableDefinition("GetRawFileAsBinary")
				.SetNotes("Returns a file as binary." + "<br /><br />" + "Enter the download URL or ID for the file from the ListFiles table.")
				.SetIsRaw(TableDefinition.eRawDataType.Binary)
				.AsRequired(pOAuth2)
				.AsExactlyOneOf(pExportPath, pFileId);

			ts.AddTableDefinition("DownloadRawFile")
				.AddSpecialTableRequirements(default(eSpecialTableRequirement))
				.AsRequired(pOAuth2, pExportPath, pTargetPath)
				.SetNotes("Enter the " + "downloadUrl" + " for the file from the ListFiles table and a target path to save this file to." + "<br /><br />" + "Note that if the file already exists, it will be overwritten.");

			// The four Wsp tables are registered only when running in Sense.
			if (ConnectorContext.IsInSense)
			{
				ts.AddTableDefinition("WspStore")
					.SetIsRaw(TableDefinition.eRawDataType.Binary)
					.AsRequired(pOAuth2)
					.AsOptional(pFolderId)
					.AsRequired(pFileName);

				ts.AddTableDefinition("WspListFoldersAndFiles")
					.AsRequired(pOAuth2)
					.AsOptional(pFolderId);

				ts.AddTableDefinition("WspFileMetadata")
					.AsRequired(pOAuth2)
					.AsOptional(pFolderId)
					.AsRequired(pFileName);

				ts.AddTableDefinition("WspDownload")
					.SetIsRaw(TableDefinition.eRawDataType.Binary)
					.AsRequired(pOAuth2)
					.AsOptional(pFolderId)
					.AsRequired(pFileName);
			}

			// Folder ID is required here, unlike WspStore, which falls back to the root folder.
			ts.AddTableDefinition("UploadFile")
				.AddSpecialTableRequirements(eSpecialTableRequirement.AllSelectorsRequired)
			  .AsRequired(pOAuth2, pFilePathForUpload, pFolderId, pFileName)
			  .SetNotes(
				"Uploads a file to Google Drive. If a single file with the same name already exists in the folder, the file will be overwritten. If more than one file exists in the folder with the same name an error will occur.");
		}

		/// <summary>
		/// Maps the alias name, copies the parameter values into Inputs, checks authentication and
		/// hands off to WriteTable.
		/// </summary>
		protected override void onRequestTable(RequestPackage r)
		{
			var i = new Inputs();

			// GetRawFile is handled as an alias of GetRawFileAsText.
			if (r.TableName == "GetRawFile")
			{
				r.TableName = "GetRawFileAsText";
			}

			//We must validate then use parameters in one step and lock this thread its context to stop another thread
			//overwriting the parameters between validate and use.
			//If you want to do them individually you will need to use a OAuth thread lock object sync mechanism
			tableSet.ValidateAndUpdateParameterCurrentValuesThreadSafe(r, () =>
			{
				i.refresh_token = pOAuth2.RefreshToken;
				i.fileQuery = pFileQuery.CurrentValue;
				i.spreadsheetQuery = pSpreadsheetQuery.CurrentValue;
				i.exportPath = pExportPath.CurrentValue;
				i.CSVCreateFilePath = pCSVFilePathForUpload.CurrentValue;
				i.fileId = pFileId.CurrentValue;
				i.spreadsheetKey = pSpreadsheet.CurrentValue;
				i.gidOverride = pGID.CurrentValue;
				i.worksheetKey = pWorkSheetKey.CurrentValue;
				i.targetPath = pTargetPath.CurrentValue;
				i.folderId = pFolderId.CurrentValue;
				i.driveId = pDriveId.CurrentValue;
				i.fileNameSpreadsheet = pFileNameSpreadsheet.CurrentValue;
				i.fileName = pFileName.CurrentValue;
				i.filePathUpload = pFilePathForUpload.CurrentValue;
				i.valueRenderOption = pValueRenderOption.CurrentValue;
				i.range = pRange.CurrentValue;
				i.datetimeRenderOption = pDateTimeRenderOption.CurrentValue;
				i.skipFirstXRows = pSkipFirstXRows.CurrentValueAsInt();
				i.generateNumberedColumns = pGenerateNumberedColumns.CurrentValueAsBool();
			});

			// Only tables that take the OAuth2 parameter are checked. CanAuthenticate still
			// proceeds without a token so it can report the unauthenticated state; every other
			// such table throws after the balloon is shown.
			if (string.IsNullOrEmpty(i.refresh_token) && tableSet.ContainsTableAndParameter(r.TableName, pOAuth2))
			{
				HostServices.AttemptToShowUserBalloon(Name + " not authenticated.");
				if (!r.TableName.EXT_AreSameLetters("CanAuthenticate", true))
				{
					throw new APIConnectorException("No refresh_token found for " + Name, this);
				}
			}

			WriteTable(r, r.TableName, i);
		}

		/// <summary>
		/// Builds the v2 files list query shared by ListFiles and ListSpreadsheets. An empty
		/// driveId adds no drive parameters, so the API's default corpus applies; '*' searches all
		/// drives; any other value limits results to that one drive, e.g. driveId abc adds
		/// driveId=abc and corpora=drive.
		/// </summary>
		private APIQuery buildListFilesQuery(string driveId)
		{
			var q = new APIQuery(API_ROOT_DRIVE_V2 + "/files");

			// Page size per request; WriteLoopedTableApiV2 lowers it for Sense UI previews.
			q.SetQueryParam("maxResults", "460");
			if (!string.IsNullOrEmpty(driveId))
			{
				if(driveId != "*")
				{
					q.SetQueryParam("driveId", driveId);
					q.SetQueryParam("corpora", "drive");
					q.SetQueryParam("includeItemsFromAllDrives", "true");
					q.SetQueryParam("supportsAllDrives", "true");
				}
				else
				{
					q.SetQueryParam("includeItemsFromAllDrives", "true");
					q.SetQueryParam("corpora", "allDrives");
					q.SetQueryParam("supportsAllDrives", "true");
				}
			}
			return q;
		}

		/// <summary>
		/// Dispatches on the table name. Listing tables hand paging to WriteLoopedTableApiV2; the
		/// others make one or two requests and write a single DataTable. Unknown names throw
		/// APIConnectorUnsupportedTableException.
		/// </summary>
		private void WriteTable(RequestPackage r, string tableName, Inputs i)
		{
			switch (tableName)
			{
				case "CanAuthenticate":
					// No throttler wait here; the OAuth2 implementation builds the check table
					// from the refresh token.
					r.WriteSingle(_oauth2Implementation.GetAuthCheckTable(i.refresh_token, DataHelper, Logger));
					break;

				case "ListSharedDrives":
					var qlBaseQ = new APIQuery(API_ROOT_DRIVE_V2 + "/drives");
					// nextPageToken is listed in fields because WriteLoopedTableApiV2 throws when
					// a fields value omits it.
					qlBaseQ.SetQueryParam("fields", "nextPageToken,items(id,name,createdDate,hidden,restrictions)");
					//Max value allowed so that we apply the maximum number of items in one query to try and reduce 403 errors due to API limits
					//https://developers.google.com/drive/api/reference/rest/v2/drives/list
					qlBaseQ.SetQueryParam("maxResults", "100");
					WriteLoopedTableApiV2(qlBaseQ, r, i, SELS.DRIVES);
					break;

				case "ListFiles":
					var lfBaseQ = buildListFilesQuery(i.driveId);
					// The user's query goes into q verbatim, unlike ListSpreadsheets, which
					// prefixes it with a MIME type filter.
					if (!string.IsNullOrEmpty(i.fileQuery))
					{
						lfBaseQ.SetQueryParam("q", i.fileQuery);
					}
					WriteLoopedTableApiV2(lfBaseQ, r, i, SELS.FILES);
					break;

				case "ListFilePermissions":
					var lfPB = new APIQuery(API_ROOT_DRIVE_V2+"/files/" + i.fileId + "/permissions");
					lfPB.SetQueryParam("maxResults", "100");
					lfPB.SetQueryParam("supportsAllDrives", "true");
					WriteLoopedTableApiV2(lfPB, r, i, SELS.PERMISSIONS);
					break;

				case "ListFileRevisions":
					var lfrBaseQ = new APIQuery(API_ROOT_DRIVE_V2 + "/files/" + i.fileId + "/revisions");
					lfrBaseQ.SetQueryParam("maxResults", "1000");
					WriteLoopedTableApiV2(lfrBaseQ, r, i, SELS.REVISION);
					break;

				case "ListSpreadsheets":
					var lsBaseQ = buildListFilesQuery(i.driveId);

					// With query title contains 'x' the final q is
					// mimeType='application/vnd.google-apps.spreadsheet' and title contains 'x'.
					string listSpreadsheetF = "mimeType='application/vnd.google-apps.spreadsheet'";
					if (!string.IsNullOrEmpty(i.spreadsheetQuery))
					{
						listSpreadsheetF = listSpreadsheetF + " and " + i.spreadsheetQuery;
					}
					else
					{
						// Trashed spreadsheets are excluded only when no query is given; with a
						// query, trashed=false is not added and the user's query decides.
						listSpreadsheetF += " and trashed=false";
					}

					lsBaseQ.SetQueryParam("q", listSpreadsheetF);
					WriteLoopedTableApiV2(lsBaseQ, r, i, SELS.SPREADSHEET);
					break;

				case "ListWorksheets":
					ListWorksheets(r, i);
					break;

				case "GetWorksheetV2":
					GetWorksheetV2(r, i);
					break;

				case "GetSheetInformation":
					var sinfoUrl = API_ROOT_SPREADSHEET_V4 + "/" + i.spreadsheetKey;
					// The leading slash makes the XPath DATA/items//sheets/properties, so each
					// sheet's properties node below the wrapped response becomes a row.
					WriteSingleTable(sinfoUrl, r, i, SELS.SHEETINFO, "/sheets/properties");
					break;

				case "GetSheetValues":
					// Only the range is URL-encoded, e.g. Sheet1!A1:B2 is encoded before going
					// into the path, while the two render options are appended as given.
					var sUrl = API_ROOT_SPREADSHEET_V4 + "/" + i.spreadsheetKey + "/values/" + Web.UrlEncode(i.range) +
					           "?valueRenderOption=" + i.valueRenderOption + "&dateTimeRenderOption=" + i.datetimeRenderOption;
					WriteSheetValueTable(sUrl, r, i);
					break;

				case "GetRawFileAsText":
					IHttpHelperBasicResponse rFResponse = GetRawRespone(i, r);
					// Decoded as UTF-8 whatever the file's own encoding is.
					r.WriteRaw(rFResponse.ReadString("utf-8"), "text/plain");
					break;

				case "GetRawFileAsBinary":
					IHttpHelperBasicResponse rFResponseBin = GetRawRespone(i, r);
					r.WriteRaw(rFResponseBin.ReadBytes(), "application/octet-stream");
					break;

				// Failures, including a denied target path, are caught and written into the status
				// column instead of propagating; success writes OK with the path.
				case "DownloadRawFile":
					using (DataTable output = DataHelper.CreateEmptyDataTable("status", "path"))
					{
						try
						{
							HostServices.Environment.FileSystemAccess.PathPermissionChecker.ThrowExceptionIfAccessNotAllowed(i.targetPath);
							GetCallThrottler(i).Wait();
							IHttpHelperBasicResponse result = _oauth2ApiHelper.GetWithRefreshToken(i.exportPath, i.refresh_token, TrackingInfo.Table(r.TableName));
							// The whole response is read into memory before writing, and an
							// existing file at the path is overwritten.
							System.IO.File.WriteAllBytes(i.targetPath, result.ReadBytes());							
							output.Rows.Add("OK", i.targetPath);
						}
						catch (Exception e)
						{
							output.Rows.Add(e.Message, i.targetPath);
						}
						r.WriteSingle(output);
					}
					break;

				case "CreateGoogleSpreadSheet":
					HostServices.Environment.FileSystemAccess.PathPermissionChecker.ThrowExceptionIfAccessNotAllowed(i.CSVCreateFilePath);
					byte[] googleSpreadSheetData = Files.ReadFileEvenIfOpen(i.CSVCreateFilePath);
					GetCallThrottler(i).Wait();
					// First request: uploads the CSV bytes as media with convert=true so Drive
					// creates a spreadsheet; CreateFileState sets Content-Type to text/csv through
					// HttpHelper_ConfigureRequest.
					var googleSpreadSheetResult = _oauth2ApiHelper.MakeRequestWithRefreshToken(eHTTPMethod.POST, API_ROOT_UPLOAD_V2 + "/files?uploadType=media&convert=true&supportsAllDrives=true", i.refresh_token,
						googleSpreadSheetData, new CreateFileState{contentType = "text/csv"}, TrackingInfo.Table(r.TableName)).ReadString();

					XmlDocument gssx = DataHelper.ConvertJsonToXml(googleSpreadSheetResult, null, "DATA");
					IList<XmlNode> gssNodes = gssx.SafeSelectNodes("DATA");
					// The new file's ID from the upload response is needed for the optional PATCH
					// below.
					string driveFileId = gssx.SelectSingleNode("DATA/id").InnerText;

					object locationObj = null;
					// Builds the PATCH body from what was supplied: name and folder give title
					// plus parents with one id, folder alone gives parents, name alone gives
					// title. With neither, no second request is made and the upload response is
					// written.
					if (!string.IsNullOrEmpty(i.fileNameSpreadsheet) && !string.IsNullOrEmpty(i.folderId))
					{
						locationObj = new {title = i.fileNameSpreadsheet,parents = new[] {new {id = i.folderId}}};
					}
					else if (!string.IsNullOrEmpty(i.folderId))
					{
						locationObj = new {parents = new[] {new {id = i.folderId}}};
					}
					else if (!string.IsNullOrEmpty(i.fileNameSpreadsheet))
					{
						locationObj = new {title = i.fileNameSpreadsheet};
					}

					if (locationObj != null)
					{
						string locationModfier = Json.ToJson(locationObj,false);
						Logger.Trace(this, "Updating file id and/or location with: " + locationModfier + ".");
						GetCallThrottler(i).Wait();
						var result = _oauth2ApiHelper.MakeRequestWithRefreshToken(eHTTPMethod.PATCH, API_ROOT_DRIVE_V2 + "/files/" + driveFileId + "?supportsAllDrives=true", i.refresh_token,
							locationModfier, new CreateFileState{contentType = "application/json"}, TrackingInfo.Table(r.TableName)).ReadString();
						// The PATCH response replaces the upload response, so the written row
						// reflects the final title and parents.
						gssx = DataHelper.ConvertJsonToXml(result, null, "DATA");
						gssNodes = gssx.SafeSelectNodes("DATA");
					}
					
					using (DataTable r2 = DataHelper.ConvertToDataTable(gssNodes, SELS.FILES))
					{
						r.WriteSingle(r2);
					}
					break;

				case "UpdateGoogleSpreadSheet":
					HostServices.Environment.FileSystemAccess.PathPermissionChecker.ThrowExceptionIfAccessNotAllowed(i.CSVCreateFilePath);
					byte[] googleSpreadSheetData2 = Files.ReadFileEvenIfOpen(i.CSVCreateFilePath);
					// A separate helper instance is used here, so the content-type hook and retry
					// strategy are attached to it again before the request.
					IOAuth2WithRefreshTokenAPIHelper helper = HostServices.GetOAuth2WithRefreshTokenAPIHelper(ConnectorContext.IsInSense, _oauth2Implementation);
					helper.ConfigureRequest += HttpHelper_ConfigureRequest;
					helper.UnderlyingHttpHelper.SetRetryStrategy(CreateRetryStrategy);
					GetCallThrottler(i).Wait();
					// PATCH with uploadType=media and convert=true replaces the content of the
					// existing file ID with the CSV.
					var s = helper.MakeRequestWithRefreshToken(eHTTPMethod.PATCH,API_ROOT_UPLOAD_V2 + "/files/" + i.fileId + "?uploadType=media&convert=true&supportsAllDrives=true", i.refresh_token,
						googleSpreadSheetData2, new CreateFileState{contentType = "text/csv"}, TrackingInfo.Table(r.TableName)).ReadString();

					XmlDocument upsx = DataHelper.ConvertJsonToXml(s, null, "DATA");
					IList<XmlNode> upsNodes = upsx.SafeSelectNodes("DATA");

					using (DataTable r2 = DataHelper.ConvertToDataTable(upsNodes, SELS.FILES))
					{
						r.WriteSingle(r2);
					}
					break;

				case "WspListFoldersAndFiles":
					string folderIdWsp = i.folderId;
					// No folder: two synthetic entries stand for My Drive ('root') and the
					// shared-drives list; only three values are given, so the size and date
					// columns stay empty.
					if (string.IsNullOrEmpty(folderIdWsp))
					{
						using (var dt = DataHelper.CreateEmptyDataTable("id", "title", "mimeType", "fileSize", "createdDate", "modifiedDate"))
						{
							dt.Rows.Add("root", "My Drive", "application/vnd.google-apps.folder");
							dt.Rows.Add("shared-drives", "Shared drives", "application/vnd.google-apps.folder");
							r.WriteSingle(dt);
						}
					}
					else
					{
						if(folderIdWsp != "shared-drives")
						{						
							var folderItemsQuery = new APIQuery(API_ROOT_DRIVE_V2 + "/files");
							folderItemsQuery.SetQueryParam("fields", "nextPageToken,items(id,fileSize,title,mimeType,createdDate,modifiedDate)");
							// Backslashes are escaped before quotes so the backslashes added for
							// quotes are not doubled; e.g. a'b becomes a\'b inside the quoted
							// parents clause.
							string escapedFolderIdWsp = folderIdWsp.Replace("\\", "\\\\").Replace("'", "\\'");
							folderItemsQuery.SetQueryParam("q", "'" + escapedFolderIdWsp + "' in parents and trashed=false");
							folderItemsQuery.SetQueryParam("includeItemsFromAllDrives", "true");
							folderItemsQuery.SetQueryParam("supportsAllDrives", "true");
							folderItemsQuery.SetQueryParam("maxResults", "460");
							// Passing false skips the Sense preview row cap, so every page is
							// fetched.
							WriteLoopedTableApiV2(folderItemsQuery, r, i, SELS.WSP_FILE_METADATA, false);
						}
						else
						{
							// The 'shared-drives' pseudo folder lists shared drives that are not
							// hidden.
							var sharedDrivesQuery = new APIQuery(API_ROOT_DRIVE_V2 + "/drives");
							sharedDrivesQuery.SetQueryParam("fields", "nextPageToken,items(id,name,createdDate,hidden)");
							sharedDrivesQuery.SetQueryParam("maxResults", "100");
							sharedDrivesQuery.SetQueryParam("q", "hidden=false");
							// Custom writer maps each page of drives into the WSP_FILE_METADATA
							// shape, with the drive name as title and the folder MIME type, so
							// drives show up like folders in the same listing.
							WriteLoopedTableApiV2(sharedDrivesQuery, r, i, SELS.DRIVES, dt =>
							{
								using (DataTable dt2 = DataHelper.CreateDataTable(SELS.WSP_FILE_METADATA, false))
								{
									foreach (DataRow dataRow in dt.Rows)
									{
										DataRow row = dt2.NewRow();
										row["id"] = (string)dataRow["id"];
										row["title"] = (string)dataRow["name"];
										row["mimeType"] = "application/vnd.google-apps.folder";
										row["fileSize"] = null;
										row["createdDate"] = (string)dataRow["createdDate"];
										dt2.Rows.Add(row);
									}
									r.Write(dt2);
								}

							}, false);
						}
					}
					break;

				case "WspFileMetadata":
					// Resolves the file name inside folderId, or 'root' when it is empty, to a
					// Drive ID through GoogleDriveHelper; an empty result throws with the
					// FileNotFound message.
					GoogleDriveHelper gdhObj = CreateGoogleDriveHelper(i.refresh_token);
					string parentIdMetadata = string.IsNullOrEmpty(i.folderId) ? "root" : i.folderId;
					string driveIdMetadata = gdhObj.GetFileId(parentIdMetadata, i.fileName);
					if (string.IsNullOrEmpty(driveIdMetadata))
					{
						throw new APIConnectorException(FileNotFound, this);
					}

					var fileMetadata = new APIQuery(API_ROOT_DRIVE_V2 + "/files/" + driveIdMetadata);
					fileMetadata.SetQueryParam("supportsAllDrives", "true");
					fileMetadata.SetQueryParam("fields", "id,fileSize,title,mimeType,createdDate,modifiedDate");
					// fields limits the response to the metadata columns; WriteSingleTableWsp
					// wraps the single object so it becomes one row.
					WriteSingleTableWsp(fileMetadata.GetUrl(), r, i, SELS.WSP_FILE_METADATA);
					break;

				case "WspDownload":
					string parentIdDownload = string.IsNullOrEmpty(i.folderId) ? "root" : i.folderId;
					GoogleDriveHelper gdh = CreateGoogleDriveHelper(i.refresh_token);
					string driveId = gdh.GetFileId(parentIdDownload, i.fileName);
					if (string.IsNullOrEmpty(driveId))
					{
						throw new APIConnectorException(FileNotFound, this);
					}
					// In gRPC mode the file is streamed through a download handler; otherwise the
					// HTTP response stream of the ?alt=media request is written directly.
					if (ConnectorContext.IsGrpc)
					{
						var streamResponse = new GoogleDriveStreamResponse(_oauth2ApiHelper, driveId, i.refresh_token, r.TableName, ConnectorContext.IsInSense);
                        var download = new GrpcDownloadHandler(streamResponse, Logger);
                        r.WriteRaw(download, "application/octet-stream");
                    }
                    else
					{
						IHttpHelperBasicResponse driveStream = _oauth2ApiHelper.GetWithRefreshToken(API_ROOT_DRIVE_V2 + "/files/" + driveId + "?alt=media", i.refresh_token, TrackingInfo.Table(r.TableName));
						r.WriteRawStream(driveStream.Response);
					}
					break;

				case "WspStore":
					GoogleDriveHelper gdh2 = CreateGoogleDriveHelper(i.refresh_token);
					string parentId = string.IsNullOrEmpty(i.folderId) ? "root" : i.folderId;
					// Starts an upload of fileName under the folder, or 'root', and hands the
					// helper itself to WriteRaw as the binary payload.
					gdh2.Initiate(i.fileName, parentId);	
					r.WriteRaw(gdh2, "application/octet-stream");
					break;
				case "UploadFile":
					// The local path is checked before UploadFile opens it; a denial here throws
					// instead of producing UploadFile's status row.
					HostServices.Environment.FileSystemAccess.PathPermissionChecker.ThrowExceptionIfAccessNotAllowed(i.filePathUpload);
					UploadFile(i, r);
					break;

				default:
					throw new APIConnectorUnsupportedTableException(this, r.TableName);
			}
		}

		/// <summary>
		/// Each call builds a fresh OAuth2 helper for the same implementation and wraps it with the
		/// refresh token and logger.
		/// </summary>
		private GoogleDriveHelper CreateGoogleDriveHelper(string refreshToken)
		{
			IOAuth2WithRefreshTokenAPIHelper h = HostServices.GetOAuth2WithRefreshTokenAPIHelper(ConnectorContext.IsInSense, _oauth2Implementation);
			return new GoogleDriveHelper(refreshToken, h, Logger);
		}

		/// <summary>
		/// Writes one status row: OK plus the operation reported by Initiate, or Error plus a
		/// message from the parsed web exception when there is one, otherwise the exception
		/// message.
		/// </summary>
		private void UploadFile(Inputs i, RequestPackage r)
		{
			using (DataTable output = DataHelper.CreateEmptyDataTable("status", "operation", "message"))
			{
				try
				{
					var gdh = CreateGoogleDriveHelper(i.refresh_token);
					GoogleDriveHelper.eOperation op = gdh.Initiate(i.fileName, i.folderId);
					using (var fileStream = Files.GetFileStreamEvenIfOpen(i.filePathUpload))
					{
						// Streams the local file into the upload session, reporting to the
						// request's progress.
						GoogleDriveHelper.WriteStreamToGrpcHandler(fileStream, gdh, r.Progress);
						output.Rows.Add("OK", op.ToString(), "");
					}
				}
				catch (Exception e)
				{
					var webExceptionDetails = WebExceptionDetails.FindAndParseWebException(e);
					var message = webExceptionDetails?.GetAsSummaryString(", ") ?? e.Message;
					output.Rows.Add("Error", null, message);
				}
				r.WriteSingle(output);
			}
		}

		private void WriteLoopedTableApiV2(APIQuery apiQuery, RequestPackage r, Inputs i, List<Selector> sels, bool limitResultsInSenseUI = true)
		{
			WriteLoopedTableApiV2(apiQuery, r, i, sels, dt => r.TableWriter.WriteTable(dt), limitResultsInSenseUI);
		}

		/// <summary>
		/// Fetches pages until nextPageToken is absent or empty, writing each page through
		/// writeRows as soon as it is converted, and waits on the throttler before each page. It
		/// stops after the first page in a Sense UI preview or when the request is cancelled. A
		/// first-page 'File does not support revisions' error on a revisions listing yields an
		/// empty table; other errors are rethrown.
		/// </summary>
		private void WriteLoopedTableApiV2(APIQuery apiQuery, RequestPackage r, Inputs i, List<Selector> sels, Action<DataTable> writeRows, bool limitResultsInSenseUI = true)
		{
			// When fields is restricted the token has to be in it; otherwise the response would
			// carry no nextPageToken and paging would end after page one.
			var fields = apiQuery.GetParam("fields");
			if (fields != null)
			{
				if (!fields.Contains("nextPageToken"))
				{
					throw new APIConnectorException(@"nextPageToken must be requested if you are selecting fields to support paging", this);
				}
			}
			bool restrictedInSense = false;
			int page = 0;

			do
			{
				page++;
				r.Progress.Set(0, 0, $"Retrieving page {page} of results");

				// Sense preview: caps maxResults at the preview row limit and flags the loop to
				// stop after this page.
				if (limitResultsInSenseUI && r.Environment == eEnvironment.ForUIPreview && ConnectorContext.IsInSense)
				{
					apiQuery.SetQueryParam("maxResults", CONSTS.SENSE_PREVIEW_ROW_LIMIT.ToString());
					restrictedInSense = true;
				}

				GetCallThrottler(i).Wait();

				try
				{
					TrackingInfo info = TrackingInfo.TableAndPage(r.TableName, page);
					IHttpHelperBasicResponse response = _oauth2ApiHelper.GetWithRefreshToken(apiQuery.GetUrl(), i.refresh_token, info);
					string json = response.ReadString();
					XmlDocument x = DataHelper.ConvertJsonToXml(json, null, "DATA");
					var nodes = x.SafeSelectNodes("DATA/items");
					using (DataTable dt = DataHelper.ConvertToDataTable(nodes, sels))
					{
						writeRows(dt);
					}
					// Checked after writing, so a cancelled request still outputs the page just
					// fetched.
					if (r.Progress.Cancelled || restrictedInSense)
					{
						return;
					}
					XmlNode nextPageNode = x.SelectSingleNode("DATA/nextPageToken");
					if (nextPageNode != null && !string.IsNullOrEmpty(nextPageNode.InnerText))
					{
						// The same APIQuery is reused; setting pageToken moves the next pass to
						// the following page.
						apiQuery.SetQueryParam("pageToken", nextPageNode.InnerText);
					}
					else
					{
						//no more pages to go
						return;
					}
				}
				catch (Exception ex)
				{
					// Reference comparison with SELS.REVISION identifies the ListFileRevisions
					// call, and only a first-page failure gets this handling.
					if(sels == SELS.REVISION && page == 1)
					{
						var webExceptionDetails = WebExceptionDetails.FindAndParseWebException(ex);
						var body = webExceptionDetails?.ResponseBody;
						if (!string.IsNullOrEmpty(body) && Json.IsJson(body))
						{
							var x = Json.FromJson(body);
							if (x?.error?.message == "File does not support revisions")
							{
								using (DataTable dt = DataHelper.CreateDataTable(sels, false))
								{
									Logger.Trace(this, "File does not support revisions");
									r.WriteSingle(dt);
									return;
								}
							}
						}
						
					}
					throw;
				}
			} while (true);

		}

		/// <summary>
		/// Wraps the response as items so the top-level object sits at DATA/items, then selects
		/// nodes below it with xPathChildNode, e.g. /sheets/properties from GetSheetInformation.
		/// </summary>
		private void WriteSingleTable(string url, RequestPackage r, Inputs inputs, List<Selector> sels, string xPathChildNode)
		{
			GetCallThrottler(inputs).Wait();
			string json = _oauth2ApiHelper.GetWithRefreshToken(url, inputs.refresh_token, TrackingInfo.Table(r.TableName)).ReadString();

			XmlDocument x = DataHelper.ConvertJsonToXml("{items:" + json + "}", null, "DATA");
			IList<XmlNode> nodes = x.SafeSelectNodes("DATA/items/" + xPathChildNode);

			using (DataTable dt = DataHelper.ConvertToDataTable(nodes, sels))
			{
				r.WriteSingle(dt);
			}
		}

		/// <summary>
		/// Same wrapping as WriteSingleTable, but the whole object at DATA/items becomes the single
		/// row.
		/// </summary>
		private void WriteSingleTableWsp(string url, RequestPackage r, Inputs inputs, List<Selector> sels)
		{
			GetCallThrottler(inputs).Wait();
			string json = _oauth2ApiHelper.GetWithRefreshToken(url, inputs.refresh_token, TrackingInfo.Table(r.TableName)).ReadString();

			XmlDocument x = DataHelper.ConvertJsonToXml("{items:" + json + "}", null, "DATA");
			IList<XmlNode> nodes = x.SafeSelectNodes("DATA/items");

			using (DataTable dt = DataHelper.ConvertToDataTable(nodes, sels))
			{
				r.WriteSingle(dt);
			}
		}

		/// <summary>
		/// Uses exportPath as the URL, but a file ID, when set, replaces it with the v2 ?alt=media
		/// URL; the table definitions require exactly one of the two.
		/// </summary>
		private IHttpHelperBasicResponse GetRawRespone(Inputs i, RequestPackage r)
		{
			GetCallThrottler(i).Wait();
			string url = "";
			if (!string.IsNullOrEmpty(i.exportPath))
			{
				url = i.exportPath;
			}
			if (!string.IsNullOrEmpty(i.fileId))
			{
				url = API_ROOT_DRIVE_V2 + "/files/" + i.fileId + "?alt=media";
			}
			IHttpHelperBasicResponse response = _oauth2ApiHelper.GetWithRefreshToken(url, i.refresh_token, TrackingInfo.Table(r.TableName));
			return response;
		}

		/// <summary>
		/// Applies CreateFileState.contentType to the outgoing request; requests without that
		/// state, or with an empty type, are left unchanged.
		/// </summary>
		private void HttpHelper_ConfigureRequest(object sender, HttpHelperBeforeRequestEventArgs e)
		{
			var state = e.State as CreateFileState;
			if (state != null)
			{
				if (!string.IsNullOrEmpty(state.contentType))
				{
					e.WebRequest.ContentType = state.contentType;
				}
			}
		}

		/// <summary>
		/// Builds the Google exponential back-off strategy with a decision callback. Retried after
		/// the default wait: 429, 500, 502, 503 and 504; 400 when the body mentions being unable to
		/// open the file; 403 when the body reports userRateLimitExceeded; timeouts; and failures
		/// whose summary contains a RetryScenarios entry. Anything else gets NoRetry.
		/// </summary>
		internal static IRetryWebRequestStrategy CreateRetryStrategy()
		{
			return WaitRetryStrategy.GetGoogleExponentialStrategy((wed, defaultWait) =>
			{
				switch (wed.StatusCode)
				{
					case 400:
						if (!string.IsNullOrEmpty(wed.ResponseBody) && wed.ResponseBody.Contains("unable to open the file at"))
						{
							return RetryDetails.RetryAfter(defaultWait);
						}
						// A 400 or 403 that doesn't match breaks out of the switch to the timeout
						// and RetryScenarios checks rather than ending here.
						break;

					case 403:
						if (!string.IsNullOrEmpty(wed.ResponseBody) && wed.ResponseBody.Contains("userRateLimitExceeded"))
						{
							return RetryDetails.RetryAfter(defaultWait);
						}
						break;

					case 429: //Too many
					case 500:
					case 502:
					case 503:
					case 504:
						return RetryDetails.RetryAfter(defaultWait);
				}
				if (wed.WebException?.Status == System.Net.WebExceptionStatus.Timeout)
				{
					return RetryDetails.RetryAfter(defaultWait);
				}
				else
				{
					// Substring search over the summary, so a message containing 'The operation
					// has timed out' retries even without a Timeout status.
					string bigString = wed.GetAsSummaryString(", ");
					foreach (string scenario in RetryScenarios)
					{
						if (bigString.Contains(scenario))
						{
							return RetryDetails.RetryAfter(defaultWait);
						}
					}
				}
				return RetryDetails.NoRetry;

			});
		}

		/// <summary>
		/// Adds derived timestamp, date and time fields for date columns: any column ending in Date
		/// on ListSharedDrives, ListFiles and ListFileRevisions, and updated or created on
		/// ListSpreadsheets. Returns null for other columns.
		/// </summary>
		public override string[] GetAdditionalFields(string tableName, string columnName, string qualifier)
		{
			bool includeDtAdditionalFields = false;
			if(tableName == "ListSharedDrives" || tableName == "ListFiles" || tableName == "ListFileRevisions")
			{
				if (columnName.EndsWith("Date"))
				{
					includeDtAdditionalFields = true;
				}
			}
			else if(tableName == "ListSpreadsheets")
			{
				if(columnName == "updated" || columnName == "created")
				{
					includeDtAdditionalFields = true;
				}
			}

			if (includeDtAdditionalFields)
			{
				// Values are read as ISO-8601 text: left(col, 10) is the YYYY-MM-DD part and
				// mid(col, 12, 8) skips the 'T' at position 11 to take hh:mm:ss.
				return new[]
				{
					GetAdditionalFieldsHelper.Timestamp("left(" + columnName + ", 10) & ' ' & mid(" + columnName + ", 12, 8)","YYYY-MM-DD hh:mm:ss",qualifier, columnName),
					GetAdditionalFieldsHelper.Date("left(" + columnName + ", 10)", "YYYY-MM-DD", qualifier, columnName),
					GetAdditionalFieldsHelper.Time("mid(" + columnName + ", 12, 8)", "hh:mm:ss", qualifier, columnName)
				};
			}
			return null;
		}

		/// <summary>
		/// Requests with the same refresh token build the same key, so they share the throttler
		/// returned for it and the gap from MsBetweenReqs.
		/// </summary>
		private ICallThrottler GetCallThrottler(Inputs i)
		{
			var key = "throttler-" + Security.Hash(i.refresh_token);
			return GetCallThrottler(key, MsBetweenReqs);
		}

		/// <summary>
		/// Turns a values response into a DataTable. The first row becomes the header unless
		/// numbered columns are requested or it has no cells, and rows wider than the current
		/// columns add ColumnN columns. Example: rows [Name, Age] and [Bob, 30, x] give columns
		/// Name, Age and Column3 with one data row; with numbered columns both rows are data under
		/// Column1 to Column3.
		/// </summary>
		private void WriteSheetValueTable(string url, RequestPackage r, Inputs inputs)
		{
			GetCallThrottler(inputs).Wait();
			string json = _oauth2ApiHelper.GetWithRefreshToken(url, inputs.refresh_token, TrackingInfo.Table(r.TableName)).ReadString();

			XmlDocument x = DataHelper.ConvertJsonToXml(json, null, "DATA");

			IList<XmlNode> nodes = x.SafeSelectNodes("DATA/values");

			using (DataTable dt = new DataTable())
			{
				bool first = true;
				foreach (XmlNode node in nodes)
				{
					if (first)
					{
						first = false;
						// Header path: each cell's text becomes a column name, and continue keeps
						// this row out of the data.
						if (!inputs.generateNumberedColumns && node.HasChildNodes)
						{
							foreach (XmlNode child in node.ChildNodes)
							{
								dt.Columns.Add(child.InnerText);
							}
							continue;
						}
						else
						{
							// Numbered path, also taken when the first row has no cells: one
							// ColumnN per cell, and the row falls through to be added as data.
							int counter = 1;
							while (node.ChildNodes.Count >= counter)
							{
								dt.Columns.Add(string.Format("Column{0}", counter));
								counter++;
							}
						}

					}
					int i = node.ChildNodes.Count;
					object[] items = new object[i];
					int counter2 = 0;
					foreach (XmlNode child in node.ChildNodes)
					{
						items[counter2++] = child.InnerText;
					}
					// Widens the table for a row longer than any before it, naming on from the
					// current count; e.g. 2 columns plus a 4-cell row add Column3 and Column4.
					int unknownColumns = dt.Columns.Count;
					if (i > unknownColumns)
					{
						while (i > unknownColumns)
						{
							unknownColumns++;
							dt.Columns.Add(string.Format("Column{0}", unknownColumns));
						}
					}
					// A row shorter than the column count leaves its remaining columns empty.
					dt.Rows.Add(items);
				}

				// Rows come off the top after the header has been taken, stopping once the table
				// is empty; e.g. 5 on 3 data rows leaves an empty table. Zero or negative values
				// remove nothing.
				if (inputs.skipFirstXRows.HasValue)
				{
					for (int j = 0; j < inputs.skipFirstXRows.Value; j++)
					{
						if (dt.Rows.Count == 0)
						{
							break;
						}
						dt.Rows.RemoveAt(0);
					}
				}
				r.WriteSingle(dt);
			}
		}

		/// <summary>
		/// Splits the worksheet key into spreadsheet key and gid, applies any override, looks up
		/// the sheet title, then reads that sheet as formatted values. E.g. key abc:_123 with
		/// override 456 reads the sheet whose sheetId is 456.
		/// </summary>
		private void GetWorksheetV2(RequestPackage r, Inputs inputs)
		{
			//WorksheetKey is in the format {spreadsheetKey}:{sheetId}
			var splitt = inputs.worksheetKey.Split(':');
			// Fewer than two parts means there is no gid; any parts after the second are ignored.
			if (splitt.Length < 2)
			{
				throw new APIConnectorException("No gid parameter found. Key should be in the format {WorkSheetKey}:{WorkSheetKeygid}. You can locate this via the ListWorksheets table (after using the ListSpreadsheets table to get the spreadsheet ID).", this);
			}
			string key = splitt[0];
			string gid = splitt[1];
			if (!string.IsNullOrEmpty(inputs.gidOverride))
			{
				gid = inputs.gidOverride;
				// The override is put into the underscore form so it matches keys written by
				// ListWorksheets.
				if (!gid.StartsWith("_"))
				{
					gid = "_" + gid;
				}
			}
			else
			{
				// Without an override, the gid must carry the underscore prefix that
				// ListWorksheets adds.
				if (!gid.StartsWith("_"))
				{
					throw new APIConnectorException("Unsupported sheet gid found in worksheetKey. Please try regenerating the the worksheetKey from the ListWorksheets table", this);
				}
			}
			string sheetName = GetSheetName(r, inputs, key, gid);

			if (string.IsNullOrEmpty(sheetName))
			{
				throw new APIConnectorException("Could not get sheet name for gid=" + gid, this);
			}

			// The sheet title alone is used as the range, so the request covers that sheet's
			// values rather than a cell block.
			string url = API_ROOT_SPREADSHEET_V4 + "/" + key + "/values/" + Web.UrlEncode(sheetName) +
							   "?valueRenderOption=FORMATTED_VALUE&dateTimeRenderOption=FORMATTED_STRING";

			WriteSheetValueTable(url, r, inputs);
		}

		/// <summary>
		/// Fetches spreadsheet metadata without grid data and returns the title of the GRID sheet
		/// whose sheetId equals gid with every underscore removed; throws when no such sheet has a
		/// non-empty title.
		/// </summary>
		private string GetSheetName(RequestPackage r, Inputs inputs, string key, string gid)
		{
			string gidParam = gid.Replace("_", "");

			string url = API_ROOT_SPREADSHEET_V4 + "/" + key + "?includeGridData=false";

			GetCallThrottler(inputs).Wait();
			string json = _oauth2ApiHelper.GetWithRefreshToken(url, inputs.refresh_token, TrackingInfo.Operation("GetSheetName")).ReadString();

			XmlDocument x = DataHelper.ConvertJsonToXml(json, null, "DATA");
			// Sheets whose sheetType is not GRID are skipped.
			IEnumerable<XmlNode> sheets = x.SafeSelectNodes("//sheets/properties").Where(n => n["sheetType"].InnerText == "GRID");
			foreach (XmlNode sheet in sheets)
			{
				string sheetId = sheet.SelectSingleNode("sheetId")?.InnerText;
				string title = sheet.SelectSingleNode("title")?.InnerText;
				if (sheetId == gidParam && !string.IsNullOrEmpty(title))
				{
					return title;
				}
			}
			throw new APIConnectorException("Could not find sheet with gid=" + gidParam, this);
		}

		/// <summary>
		/// Lists the GRID sheets of a spreadsheet and sets worksheetKey to spreadsheetKey:_sheetId,
		/// e.g. key abc with sheetId 0 gives abc:_0, the form GetWorksheetV2 parses.
		/// </summary>
		private void ListWorksheets(RequestPackage r, Inputs i)
		{
			string listSpreadsheetUrl = API_ROOT_SPREADSHEET_V4 + "/" + i.spreadsheetKey + "?includeGridData=false";

			GetCallThrottler(i).Wait();
			string json = _oauth2ApiHelper.GetWithRefreshToken(listSpreadsheetUrl, i.refresh_token, TrackingInfo.Table(r.TableName)).ReadString();

			XmlDocument x = DataHelper.ConvertJsonToXml(json, null, "DATA");
			IEnumerable<XmlNode> sheets = x.SafeSelectNodes("//sheets/properties").Where(n => n["sheetType"].InnerText == "GRID");
			using (DataTable dt = DataHelper.ConvertToDataTable(sheets, SELS.WORKSHEET))
			{
				foreach (DataRow dataRow in dt.Rows)
				{
					string sheetId = (string)dataRow["sheetId"];
					//append underscore because Grid Id was invalid without it (e.g. #gid=_490760325 - notice underscore before 490760325)
					dataRow["worksheetKey"] = i.spreadsheetKey + ":_" + sheetId;
				}
				r.WriteSingle(dt);
			}
		}

		/// <summary>
		/// Builds dropdown choices for the drive parameter. With a token it pages through shared
		/// drives, sorts them by name and puts My Drive (empty value) and All Drives ('*') first,
		/// the values buildListFilesQuery branches on. With no token it returns one
		/// missing-credentials entry.
		/// </summary>
		private IList<PossibleParameterValue> GetFoldersForDropdownParameter(string encryptedRefreshToken)
		{
			List<PossibleParameterValue> choices = new List<PossibleParameterValue>();
			if (!string.IsNullOrEmpty(encryptedRefreshToken))
			{
				// The stored token is encrypted and is decrypted before it is sent in requests.
				string decryptedRefreshToken = ParamEncryptor.Decrypt(encryptedRefreshToken);
				var q = new APIQuery(API_ROOT_DRIVE_V2 + "/drives");
				// nextPageToken is requested so the loop below can follow pages.
				q.SetQueryParam("fields", "nextPageToken,items(id,name)");
				int page = 0;
				do
				{
					page++;
					TrackingInfo info = TrackingInfo.OperationAndPage("GetFoldersForDropdownParameter", page);
					IHttpHelperBasicResponse response = _oauth2ApiHelper.GetWithRefreshToken(q.GetUrl(), decryptedRefreshToken, info);
					string json = response.ReadString();
					XmlDocument x = DataHelper.ConvertJsonToXml(json, null, "DATA");
					IList<XmlNode> nodes = x.SafeSelectNodes("DATA/items");
					// The drive id becomes the choice's value and the drive name its label.
					IEnumerable<PossibleParameterValue> v = nodes.Select(a=>new PossibleParameterValue(a["id"].InnerText,a["name"].InnerText));
					choices.AddRange(v);
					XmlNode nextPageNode = x.SelectSingleNode("DATA/nextPageToken");
					if (nextPageNode != null && !string.IsNullOrEmpty(nextPageNode.InnerText))
					{
						q.SetQueryParam("pageToken", nextPageNode.InnerText);
					}
					else
					{
						//no more pages to get
						break;
					}
				} while (true);
			}
			else
			{
                var potentialValues = new List<PossibleParameterValue>();
                var dt = GetMissingCredentialsDropdown();
                potentialValues.Add(dt);
				return potentialValues.ToList();
			}
			var ordered = choices.OrderBy(a => a.FriendlyName).ToList();
			ordered.Insert(0, new PossibleParameterValue("", "My Drive"));
			ordered.Insert(1, new PossibleParameterValue("*", "All Drives"));
            return ordered;
		}

		/// <summary>
		/// Covers the OAuth endpoints plus every API root this class defines, adding each only if
		/// not already present.
		/// </summary>
		public override IRequiredPermissions GetRequiredPermissions()
		{
			return new SimpleRequiredPermissionsList(_oauth2Implementation.GetOAuthUrls().ToArray())
				.AddIfNotPresent(API_ROOT_DRIVE_V2, API_ROOT_UPLOAD_V2, API_ROOT_SPREADSHEET_V4,API_ROOT_DRIVE_V3,API_ROOT_UPLOAD_V3);
		}

		public override IEnumerable<UsefulLink> GetAPIDocs()
		{
			return new List<UsefulLink>
			{
				new UsefulLink("Google Sheets API version 4.0", "https://developers.google.com/sheets/api/reference/rest"),
				new UsefulLink("Google Drive REST API v2 Overview", "https://developers.google.com/drive/api/v2/reference"),
				new UsefulLink("Google Drive REST API v3 Overview", "https://developers.google.com/drive/api/v3/reference")
			};
		}

		public override IEnumerable<UsefulLink> GetAPIStatusPage()
		{
			return UsefulLink.Single("Google Apps Status Dashboard", "http://www.google.com/appsstatus");
		}
		public override IEnumerable<UsefulLink> GetRevokeAccessUrlList() => UsefulLink.Single(GoogleOAuth2Implementation.OAUTH_REVOKE_URL);

		public override IEnumerable<UsefulLink> GetAPITermsOfUse()
		{
			return new List<UsefulLink> { new UsefulLink("Google APIs Terms of Service", "https://developers.google.com/terms/") };
		}

		public override ePriceBand GetPriceBand()
		{
			return ePriceBand.Advanced;
		}

		/// <summary>
		/// Answers GetItemsByProperty for the drive parameter, recognised by command data ending in
		/// an underscore plus that parameter's key, with a value-to-label collection built from the
		/// same drive list. Other commands return null.
		/// </summary>
		public object RunCommand(string qwcCommandId, NameValueCollection connectionProperties, string qwcCommandData)
		{
			if (qwcCommandId == "GetItemsByProperty" && qwcCommandData.EndsWith("_" + pDriveId.Key))
			{
				string encryptedRefreshToken = connectionProperties[CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_REFRESH_TOKEN];
                    
                var dt = GetFoldersForDropdownParameter(encryptedRefreshToken);

                NameValueCollection lib = new NameValueCollection();
				// Keys are the drive values ('' for My Drive, '*' for All Drives, otherwise drive
				// IDs) and entries are the labels.
				foreach (PossibleParameterValue value in dt)
				{
					lib.Add(value.Value, value.FriendlyName);
				}
				return lib;
			}
			return null;
		}
	}
}
