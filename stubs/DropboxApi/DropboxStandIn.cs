// Stand-in for the Dropbox API (api.dropboxapi.com, content.dropboxapi.com, the OAuth pages of
// www.dropbox.com and api.dropbox.com): the calls 014 makes, answered from the files of one folder.
using System;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace DropboxApi
{
    public class DropboxStandIn : ApiStandIn
    {
        public DropboxStandIn(string root, int port) : base(root, port)
        {
        }

        protected override bool Handle(HttpListenerRequest request, string body, HttpListenerResponse response)
        {
            var path = request.Url.AbsolutePath;
            if (path == "/oauth2/authorize")
            {
                Authorize(request, response);
            }
            else if (path == "/oauth2/token")
            {
                Token(body, response, new JObject { ["account_id"] = "dbid:standin" });
            }
            else if (!path.StartsWith("/2/"))
            {
                return false;
            }
            else if (Authorised(request, response))
            {
                var args = JObject.Parse(request.Headers["Dropbox-API-Arg"] ?? (string.IsNullOrEmpty(body) ? "{}" : body));
                switch (path)
                {
                    case "/2/users/get_current_account":
                        Reply(response, 200, new JObject
                        {
                            ["account_id"] = "dbid:standin",
                            ["name"] = new JObject { ["given_name"] = "Stand", ["surname"] = "In", ["familiar_name"] = "Stand", ["display_name"] = "Stand In" },
                            ["email"] = "standin@example.com",
                            ["email_verified"] = true,
                            ["country"] = "GB",
                            ["locale"] = "en",
                            ["account_type"] = new JObject { [".tag"] = "basic" }
                        });
                        break;
                    case "/2/files/list_folder":
                        var folder = Local((string)args["path"]);
                        var option = (bool?)args["recursive"] == true ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
                        var entries = Directory.GetFileSystemEntries(folder, "*", option).OrderBy(e => e, StringComparer.Ordinal).Select(Metadata);
                        Reply(response, 200, new JObject { ["entries"] = new JArray(entries), ["cursor"] = "end", ["has_more"] = false });
                        break;
                    // The cursor is ignored: continue always gives no entries, where the real call
                    // returns what changed since the cursor.
                    case "/2/files/list_folder/continue":
                        Reply(response, 200, new JObject { ["entries"] = new JArray(), ["cursor"] = "end", ["has_more"] = false });
                        break;
                    case "/2/files/get_metadata":
                        Reply(response, 200, Metadata(Local((string)args["path"])));
                        break;
                    case "/2/files/download":
                        var file = Local((string)args["path"]);
                        response.Headers["Dropbox-API-Result"] = Metadata(file).ToString(Newtonsoft.Json.Formatting.None);
                        Reply(response, 200, File.ReadAllBytes(file), "application/octet-stream");
                        break;
                    default:
                        return false;
                }
            }
            return true;
        }

        /// <summary>A file's or folder's metadata as list_folder and get_metadata give it.</summary>
        private JObject Metadata(string fullPath)
        {
            var isFolder = Directory.Exists(fullPath);
            if (!isFolder && !File.Exists(fullPath))
            {
                throw new FileNotFoundException("path/not_found/");
            }
            var display = "/" + fullPath.Substring(Root.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
            // Unlike the real API, file metadata here has no content_hash or is_downloadable, and
            // client_modified is just the last write time.
            var metadata = new JObject
            {
                [".tag"] = isFolder ? "folder" : "file",
                ["name"] = Path.GetFileName(fullPath),
                ["id"] = "id:" + display.ToLowerInvariant().GetHashCode().ToString("x8"),
                ["path_lower"] = display.ToLowerInvariant(),
                ["path_display"] = display
            };
            if (!isFolder)
            {
                var info = new FileInfo(fullPath);
                metadata["client_modified"] = Iso(info.LastWriteTimeUtc);
                metadata["server_modified"] = Iso(info.LastWriteTimeUtc);
                metadata["rev"] = info.LastWriteTimeUtc.Ticks.ToString("x");
                metadata["size"] = info.Length;
            }
            return metadata;
        }
    }
}
