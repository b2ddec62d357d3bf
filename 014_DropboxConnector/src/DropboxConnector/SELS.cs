/*
 * Declares, per table, which fields to pull from Dropbox API responses and how to type them. Each
 * Selector pairs an XPath-style path into a response item with a data type, and date-time fields
 * carry a shared format string. Some lists are composed from smaller shared pieces, and a final
 * dictionary maps each table name to its list. Static initializers run in textual order, so the
 * building-block lists must stay declared above the composed lists and the dictionary that read
 * them.
 */
using System.Collections.Generic;
using APIConnectorInterfaces;
using static APIConnectorInterfaces.CONSTS;
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.Tables_and_Data.Sels;

namespace DropboxConnector
{
    /// <summary>
    /// Holds only static data: the selector lists and the table-name lookup built from them.
    /// </summary>
    internal class SELS
    {
        /// <summary>
        /// Used by every DateTime selector that sets a format string, so all of them parse
        /// timestamps the same way; it is declared first because the lists below read it while they
        /// initialize.
        /// </summary>
        static readonly string DateTimeFormat = FormatStrings.DATE_TIME_FORMAT_STRING_WITH_ZERO_OFFSET;

        /// <summary>
        /// A nested field is reached by a slash-separated path, as in name/display_name, which
        /// reads display_name inside the name object.
        /// </summary>
        internal static readonly List<Selector> AccountInfo = new List<Selector>
        {
            new SelectorXPath("account_id") { Type = eDataType.Text },
            new SelectorXPath("name/given_name") { Type = eDataType.Text },
            new SelectorXPath("name/surname") { Type = eDataType.Text },
            new SelectorXPath("name/familiar_name") { Type = eDataType.Text },
            new SelectorXPath("name/display_name") { Type = eDataType.Text },
            new SelectorXPath("email") { Type = eDataType.Text },
            new SelectorXPath("email_verified") { Type = eDataType.Boolean },
            new SelectorXPath("country") { Type = eDataType.Text },
            new SelectorXPath("locale") { Type = eDataType.Text },
            new SelectorXPath("referral_link") { Type = eDataType.Text },
            new SelectorXPath("is_paired") { Type = eDataType.Boolean },
            new SelectorXPath("account_type/tag") { Type = eDataType.Text },
        };

        /// <summary>
        /// Reads the used amount and, under allocation, its tag and the allocated amount.
        /// </summary>
        internal static readonly List<Selector> Usage = new List<Selector>
        {
            new SelectorXPath("used") { Type = eDataType.Number },
            new SelectorXPath("allocation/tag") { Type = eDataType.Text },
            new SelectorXPath("allocation/allocated") { Type = eDataType.Number },
        };

        /// <summary>
        /// Some selectors here, such as tag, id, url and team_restricts_comments, set no Type and
        /// keep the Selector default. Timestamps are parsed as DateTime with the shared format.
        /// </summary>
        internal static readonly List<Selector> ListSharedLinks = new List<Selector>
        {
            new SelectorXPath("tag"),
            new SelectorXPath("id"),

            new SelectorXPath("url"),
            new SelectorXPath("name"),
            new SelectorXPath("path_lower"),
            new SelectorXPath("preview_type"),
            new SelectorXPath("rev"),
            new SelectorXPath("size") { Type = eDataType.Number },

            new SelectorXPath("link_permissions/allow_comments") { Type = eDataType.Boolean },
            new SelectorXPath("link_permissions/allow_download") { Type = eDataType.Boolean },
            new SelectorXPath("link_permissions/can_allow_download") { Type = eDataType.Boolean },
            new SelectorXPath("link_permissions/can_disallow_download") { Type = eDataType.Boolean },
            new SelectorXPath("link_permissions/can_remove_expiry") { Type = eDataType.Boolean },
            new SelectorXPath("link_permissions/can_revoke") { Type = eDataType.Boolean },
            new SelectorXPath("link_permissions/can_set_expiry") { Type = eDataType.Boolean },
            new SelectorXPath("link_permissions/team_restricts_comments"),

            new SelectorXPath("client_modified") { Type = eDataType.DateTime, FormatString = DateTimeFormat },
            new SelectorXPath("server_modified") { Type = eDataType.DateTime, FormatString = DateTimeFormat },
        };

        /// <summary>
        /// Base file fields reused by List, Metadata and three dictionary entries. Those entries
        /// hold this same list instance, so changing its contents changes every table that uses it.
        /// </summary>
        internal static readonly List<Selector> CommonFile = new List<Selector>
        {
            new SelectorXPath("name") { Type = eDataType.Text },
            new SelectorXPath("path_lower") { Type = eDataType.Text },
            new SelectorXPath("path_display") { Type = eDataType.Text },
            new SelectorXPath("id") { Type = eDataType.Text },
            new SelectorXPath("client_modified") { Type = eDataType.DateTime, FormatString = DateTimeFormat },
            new SelectorXPath("server_modified") { Type = eDataType.DateTime, FormatString = DateTimeFormat },
            new SelectorXPath("rev") { Type = eDataType.Text },
            new SelectorXPath("size") { Type = eDataType.Number },
            new SelectorXPath("content_hash") { Type = eDataType.Text },
        };

        /// <summary>
        /// Private; only reaches callers through List and Metadata. The flag is read as Text, not
        /// Boolean.
        /// </summary>
        private static readonly List<Selector> Etc = new List<Selector>
        {
            new SelectorXPath("has_explicit_shared_members") { Type = eDataType.Text },
        };

        /// <summary>
        /// Private; only Metadata includes it. Paths go two levels into media_info, so
        /// dimensions/height reads media_info, then metadata, then dimensions.
        /// </summary>
        private static readonly List<Selector> Media = new List<Selector>
        {
            new SelectorXPath("media_info/tag") { Type = eDataType.Text },
            new SelectorXPath("media_info/metadata/tag") { Type = eDataType.Text },
            new SelectorXPath("media_info/metadata/dimensions/height") { Type = eDataType.Number },
            new SelectorXPath("media_info/metadata/dimensions/width") { Type = eDataType.Number },
            new SelectorXPath("media_info/metadata/time_taken") { Type = eDataType.DateTime, FormatString = DateTimeFormat },
            new SelectorXPath("media_info/metadata/duration") { Type = eDataType.Number },
        };

        /// <summary>
        /// Built by chaining AddSelectors: a tag selector first, then CommonFile, then Etc.
        /// CommonFile and Etc must already be initialized, which their earlier position guarantees.
        /// </summary>
        internal static readonly List<Selector> List =
            new List<Selector>()
                .AddSelectors(new SelectorXPath("tag") { Type = eDataType.Text })
                .AddSelectors(CommonFile)
                .AddSelectors(Etc);

        /// <summary>
        /// Same chain as List with Media appended, so Media must also be declared above this field.
        /// </summary>
        internal static readonly List<Selector> Metadata =
            new List<Selector>()
                .AddSelectors(new SelectorXPath("tag") { Type = eDataType.Text })
                .AddSelectors(CommonFile)
                .AddSelectors(Etc)
                .AddSelectors(Media);

        /// <summary>
        /// Each match wraps its file under a single metadata object, so every file path is prefixed
        /// with metadata/. Timestamps are typed as DateTime here.
        /// </summary>
        internal static readonly List<Selector> Search = new List<Selector>
        {
            new SelectorXPath("match_type/tag") { Type = eDataType.Text },
            new SelectorXPath("metadata/tag") { Type = eDataType.Text },
            new SelectorXPath("metadata/name") { Type = eDataType.Text },
            new SelectorXPath("metadata/path_lower") { Type = eDataType.Text },
            new SelectorXPath("metadata/path_display") { Type = eDataType.Text },
            new SelectorXPath("metadata/id") { Type = eDataType.Text },
            new SelectorXPath("metadata/client_modified") { Type = eDataType.DateTime, FormatString = DateTimeFormat },
            new SelectorXPath("metadata/server_modified") { Type = eDataType.DateTime, FormatString = DateTimeFormat },
            new SelectorXPath("metadata/rev") { Type = eDataType.Text },
            new SelectorXPath("metadata/size") { Type = eDataType.Number },
            new SelectorXPath("metadata/content_hash") { Type = eDataType.Text },
        };

        /// <summary>
        /// Here the file sits two levels down, under metadata/metadata, and each selector sets Name
        /// explicitly, so the columns come out as metadata_name, metadata_id and so on. All fields,
        /// including the timestamps and size, are typed as Text and carry no format string.
        /// </summary>
        internal static readonly List<Selector> SearchV2 = new List<Selector>
        {
            new SelectorXPath("match_type/tag") { Type = eDataType.Text },
            new SelectorXPath { XPath = "metadata/metadata/tag", Name = "metadata_tag", Type = eDataType.Text},
            new SelectorXPath { XPath = "metadata/metadata/name", Name = "metadata_name", Type = eDataType.Text},
            new SelectorXPath { XPath = "metadata/metadata/path_lower", Name = "metadata_path_lower", Type = eDataType.Text},
            new SelectorXPath { XPath = "metadata/metadata/path_display", Name = "metadata_path_display", Type = eDataType.Text},
            new SelectorXPath { XPath = "metadata/metadata/id", Name = "metadata_id", Type = eDataType.Text},
            new SelectorXPath { XPath = "metadata/metadata/client_modified", Name = "metadata_client_modified", Type = eDataType.Text},
            new SelectorXPath { XPath = "metadata/metadata/server_modified", Name = "metadata_server_modified", Type = eDataType.Text},
            new SelectorXPath { XPath = "metadata/metadata/rev", Name = "metadata_rev", Type = eDataType.Text},
            new SelectorXPath { XPath = "metadata/metadata/size", Name = "metadata_size", Type = eDataType.Text},
            new SelectorXPath { XPath = "metadata/metadata/content_hash", Name = "metadata_content_hash", Type = eDataType.Text},
        };

        /// <summary>
        /// Maps a table name to the selector list used for it, built by chaining EXT_AddTo from an
        /// empty dictionary. Revisions, UploadFile and DownloadFile all share CommonFile. It is
        /// declared last, so every list it references is already set when it initializes.
        /// </summary>
        internal static IReadOnlyDictionary<string, List<Selector>> TableToSelector = new Dictionary<string, List<Selector>>
            { }
            .EXT_AddTo("AccountInfo", AccountInfo)
            .EXT_AddTo("Usage", Usage)

            .EXT_AddTo("Revisions", CommonFile)
            .EXT_AddTo("UploadFile", CommonFile)
            .EXT_AddTo("DownloadFile", CommonFile)

            .EXT_AddTo("List", List)
            .EXT_AddTo("Metadata", Metadata)

            .EXT_AddTo("Search", Search)
            .EXT_AddTo("SearchV2", SearchV2)

            .EXT_AddTo("ListSharedLinks", ListSharedLinks);

    }
}
