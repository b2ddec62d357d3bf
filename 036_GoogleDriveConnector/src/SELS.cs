using APIConnectorInterfaces;
using APIConnectorInterfaces.Tables_and_Data.Rendering;
using System.Collections.Generic;
namespace GoogleDriveConnector
{ /// <summary>
  /// Defines all selectors for processing the web service xml objects to table data
  /// </summary>
    class SELS
    {     
        /// <summary>
        /// selector definition for WSP_FILE_METADATA class
        /// </summary>
        internal static List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector> WSP_FILE_METADATA = new List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector>{
          new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("id"),
          new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("title")
         ,new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("mimeType")
         ,new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("fileSize")
         ,new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("createdDate")
         ,new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("modifiedDate")
        };

        /// <summary>
        /// selector definition for DRIVES class
        /// </summary>
        internal static List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector> DRIVES = new List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector>{
        new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("id"),
        new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("name"),
        new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("createdDate"),
        new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("hidden"),
        new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("restrictions/adminManagedRestrictions"),
        new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("restrictions/copyRequiresWriterPermission"),
        new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("restrictions/domainUsersOnly"),
        new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("restrictions/driveMembersOnly")
        };

        /// <summary>
        /// selector definition for FILES class
        /// </summary>
        internal static List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector> FILES = new List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector>{
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("title"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("id"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("driveId"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("mimeType"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="createdDate", Name="createdDate", Type = APIConnectorInterfaces.Tables_and_Data.eDataType.Date, FormatString=APIConnectorInterfaces.CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING_WITH_MS_AND_ZERO_OFFSET },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="modifiedDate", Name="modifiedDate", Type = APIConnectorInterfaces.Tables_and_Data.eDataType.Date, FormatString=APIConnectorInterfaces.CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING_WITH_MS_AND_ZERO_OFFSET },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="modifiedByMeDate", Name="modifiedByMeDate", Type = APIConnectorInterfaces.Tables_and_Data.eDataType.Date, FormatString=APIConnectorInterfaces.CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING_WITH_MS_AND_ZERO_OFFSET },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="lastViewedByMeDate", Name="lastViewedByMeDate", Type = APIConnectorInterfaces.Tables_and_Data.eDataType.Date, FormatString=APIConnectorInterfaces.CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING_WITH_MS_AND_ZERO_OFFSET },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="sharedWithMeDate", Name="sharedWithMeDate", Type = APIConnectorInterfaces.Tables_and_Data.eDataType.Date, FormatString=APIConnectorInterfaces.CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING_WITH_MS_AND_ZERO_OFFSET },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("kind"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("description"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("downloadUrl") {  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("alternateLink") {  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("labels/starred"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("labels/hidden"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("labels/trashed"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("labels/restricted"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("labels/viewed"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("version"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("parents/kind"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("parents/id"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("parents/selfLink") {  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("parents/parentLink") {  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("parents/isRoot"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("userPermission/kind"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("userPermission/etag"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("userPermission/id"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("userPermission/selfLink") {  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("userPermission/role"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("userPermission/type"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("quotaBytesUsed"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("ownerNames"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("owners/kind"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("owners/displayName"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("owners/picture/url") {  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("owners/isAuthenticatedUser"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("owners/permissionId"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("lastModifyingUserName"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("lastModifyingUser/kind"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("lastModifyingUser/displayName"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("lastModifyingUser/picture/url") {  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("lastModifyingUser/isAuthenticatedUser"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("lastModifyingUser/permissionId"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath()  { XPath="capabilities/canEdit", Name="editable"},
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("writersCanShare"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("shared"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("explicitlyTrashed"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("webContentLink") {  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("fileExtension"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("fileSize"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("md5Checksum"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("webViewLink") {  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("originalFilename"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/width"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/height"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/rotation"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="imageMediaMetadata/date", Name="imageMediaMetadata_date" },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/cameraMake"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/cameraModel"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/exposureTime"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/aperture"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/flashUsed"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/focalLength"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/isoSpeed"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/meteringMode"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/sensor"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/exposureMode"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/colorSpace"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/whiteBalance"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/exposureBias"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("imageMediaMetadata/maxApertureValue"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("videoMediaMetadata/width"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("videoMediaMetadata/height"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("videoMediaMetadata/durationMillis"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/text_x002F_html", Name="exportLinks_text_html",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/text_x002F_plain", Name="exportLinks_text_plain",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/application_x002F_rtf", Name="exportLinks_application_rtf",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/application_x002F_pdf", Name="exportLinks_application_pdf",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/application_x002F_zip", Name="exportLinks_application_zip",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/application_x002F_epub_x002B_zip", Name="exportLinks_application_epub_plus_zip",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/image_x002F_svg_x002B_xml", Name="exportLinks_image_svg_plus_xml",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/image_x002F_jpeg", Name="exportLinks_image_jpeg",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/image_x002F_png", Name="exportLinks_image_png",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/application_x002F_x-vnd.oasis.opendocument.spreadsheet", Name="exportLinks_application_x-vnd.oasis.opendocument.spreadsheet",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/application_x002F_vnd.openxmlformats-officedocument.spreadsheetml.sheet", Name="exportLinks_application_vnd.openxmlformats-officedocument.spreadsheetml.sheet", Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/text_x002F_csv", Name="exportLinks_text_csv",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/text_x002F_tab-separated-values", Name="exportLinks_text_tab-separated-values",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/application_x002F_vnd.openxmlformats-officedocument.wordprocessingml.document", Name="exportLinks_application_vnd.openxmlformats-officedocument.wordprocessingml.document",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/application_x002F_vnd.openxmlformats-officedocument.presentationml.presentation", Name="exportLinks_application_vnd.openxmlformats-officedocument.presentationml.presentation",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/application_x002F_vnd.oasis.opendocument.presentation", Name="exportLinks_application_vnd.oasis.opendocument.presentation",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/application_x002F_vnd.oasis.opendocument.text", Name="exportLinks_application_vnd.oasis.opendocument.text",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/application_x002F_vnd.google-apps.script_x002B_json", Name="exportLinks_application_vnd.google-apps.script_plus_json",  Renderer = LinkColumnRenderer.Global },

        };

        /// <summary>
        /// selector definition for WORKSHEET class
        /// </summary>
        internal static List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector> WORKSHEET = new List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector>{
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("worksheetKey"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("sheetId"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("index"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("title"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("rowCount","gridProperties/rowCount"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("colCount","gridProperties/columnCount"),
        };


        /// <summary>
        /// selector definition for SPREADSHEET class
        /// </summary>
        internal static List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector> SPREADSHEET = new List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector>{
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("title","title"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath = "id", Name = "key" },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("driveId"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="createdDate", Name="created", Type = APIConnectorInterfaces.Tables_and_Data.eDataType.Date, FormatString=APIConnectorInterfaces.CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING_WITH_MS_AND_ZERO_OFFSET },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("updated", "modifiedDate") { Type = APIConnectorInterfaces.Tables_and_Data.eDataType.Date, FormatString=APIConnectorInterfaces.CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING_WITH_MS_AND_ZERO_OFFSET },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("version"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("author_name", "owners/displayName"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("author_email", "owners/emailAddress"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("lastModifyingUserName"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("labels/starred"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("labels/hidden"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("labels/trashed"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("labels/restricted"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("labels/viewed"),
        };

        /// <summary>
        /// selector definition for REVISION class
        /// </summary>
        internal static List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector> REVISION = new List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector>{
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("originalFilename"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="modifiedDate", Name="modifiedDate", Type = APIConnectorInterfaces.Tables_and_Data.eDataType.Date, FormatString=APIConnectorInterfaces.CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING_WITH_MS_AND_ZERO_OFFSET },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("fileSize"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("lastModifyingUserName"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("lastModifyingUser/emailAddress"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("kind"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("etag"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("id"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("selfLink") {  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("mimeType"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("md5Checksum"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("lastModifyingUser/permissionId"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("lastModifyingUser/isAuthenticatedUser"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("lastModifyingUser/picture/url") {  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("pinned"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("published"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("publishedLink") {  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("publishAuto"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("publishedOutsideDomain"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("downloadUrl") {  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/application_x002F_vnd.openxmlformats-officedocument.wordprocessingml.document", Name="exportLinks_application_vnd.openxmlformats-officedocument.wordprocessingml.document", Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/application_x002F_vnd.oasis.opendocument.text", Name="exportLinks_application_vnd.oasis.opendocument.text", Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/text_x002F_html", Name="exportLinks_text_html",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/application_x002F_rtf", Name="exportLinks_application_rtf",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/text_x002F_plain", Name="exportLinks_text_plain",  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath() { XPath="exportLinks/application_x002F_pdf", Name="exportLinks_application_pdf",  Renderer = LinkColumnRenderer.Global },
        };

        /// <summary>
        /// selector definition for PERMISSIONS class
        /// </summary>
        internal static List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector> PERMISSIONS = new List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector>{
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("name"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("emailAddress"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("domain"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("role"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("type"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("photoLink") {  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("deleted"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("kind"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("etag"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("id"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("selfLink") {  Renderer = LinkColumnRenderer.Global },
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("permissionDetails/permissionType"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("permissionDetails/role"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("permissionDetails/inheritedFrom"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("permissionDetails/inherited"),
        };

        /// <summary>
        /// selector definition for SHEET_INFO class
        /// </summary>
        internal static List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector> SHEETINFO = new List<APIConnectorInterfaces.Tables_and_Data.Sels.Selector>{
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("sheetId"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("title"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("index"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("sheetType"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("gridProperties/rowCount"),
         new APIConnectorInterfaces.Tables_and_Data.Sels.SelectorXPath("gridProperties/columnCount"),
        };
    }
}
