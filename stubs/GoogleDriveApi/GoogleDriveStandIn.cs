// Stand-in for the Google Drive v2 (and v3 file search) and Sheets v4 APIs and Google's OAuth pages (www.googleapis.com,
// sheets.googleapis.com, accounts.google.com): the calls 036 makes, answered from the files of one
// folder. A file's id is its path under the folder with "~" for "/"; a CSV file is a spreadsheet.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using DropboxApi;
using Newtonsoft.Json.Linq;

namespace GoogleDriveApi
{
    public class GoogleDriveStandIn : ApiStandIn
    {
        public GoogleDriveStandIn(string root, int port) : base(root, port)
        {
        }

        protected override bool Handle(HttpListenerRequest request, string body, HttpListenerResponse response)
        {
            var path = request.Url.AbsolutePath;
            if (path == "/o/oauth2/v2/auth")
            {
                Authorize(request, response);
                return true;
            }
            if (path == "/oauth2/v4/token")
            {
                Token(body, response, null);
                return true;
            }
            if (!path.StartsWith("/drive/v2/") && path != "/drive/v3/files" && !path.StartsWith("/v4/spreadsheets/") && path != "/oauth2/v2/userinfo")
            {
                return false;
            }
            if (!Authorised(request, response))
            {
                return true;
            }
            var segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            if (path == "/oauth2/v2/userinfo")
            {
                Reply(response, 200, new JObject { ["id"] = "standin-user", ["email"] = "standin@example.com" });
            }
            else if (path == "/drive/v2/files" || path == "/drive/v3/files")
            {
                // q may name the folder ("'<id>' in parents", the folder's own items, files and folders) and a name ("name='<name>'").
                var q = request.QueryString["q"] ?? "";
                var parent = Regex.Match(q, @"'([^']*)' in parents");
                var name = Regex.Match(q, @"name='([^']*)'");
                var entries = !parent.Success ? Directory.GetFiles(Root, "*", SearchOption.AllDirectories)
                    : Directory.GetFileSystemEntries(parent.Groups[1].Value == "root" ? Root : FileOf(parent.Groups[1].Value, true));
                var items = entries.Where(e => !name.Success || Path.GetFileName(e) == name.Groups[1].Value).OrderBy(f => f, StringComparer.Ordinal).Select(Item);
                if (path == "/drive/v3/files")
                {
                    Reply(response, 200, new JObject { ["files"] = new JArray(items.Select(i => new JObject { ["id"] = i["id"], ["name"] = i["title"] })) });
                }
                else
                {
                    Reply(response, 200, new JObject { ["kind"] = "drive#fileList", ["items"] = new JArray(items) });
                }
            }
            else if (segments.Length == 4 && segments[0] == "drive" && request.QueryString["alt"] == "media")
            {
                Reply(response, 200, File.ReadAllBytes(FileOf(segments[3])), "application/octet-stream");
            }
            else if (segments.Length == 4 && segments[0] == "drive")
            {
                Reply(response, 200, Item(FileOf(segments[3])));
            }
            else if (segments.Length == 5 && segments[3] == "values")
            {
                Reply(response, 200, new JObject { ["range"] = segments[4], ["majorDimension"] = "ROWS", ["values"] = Values(FileOf(segments[2]), segments[4]) });
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>The local file (or folder) of an id; a missing one is Google's "File not found".</summary>
        private string FileOf(string id, bool folder = false)
        {
            var file = Local(id.Replace('~', '/'));
            if (!(folder ? Directory.Exists(file) : File.Exists(file)))
            {
                throw new FileNotFoundException("File not found: " + id);
            }
            return file;
        }

        /// <summary>A missing file or folder in Google's error form: 404 with error.code and error.message.</summary>
        protected override void Failed(HttpListenerResponse response, Exception ex)
        {
            Reply(response, 404, new JObject { ["error"] = new JObject { ["code"] = 404, ["message"] = ex.Message } });
        }

        private JObject Item(string file)
        {
            var info = new FileInfo(file);
            var relative = file.Substring(Root.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '~');
            if (Directory.Exists(file))
            {
                return new JObject { ["id"] = relative, ["title"] = info.Name, ["mimeType"] = "application/vnd.google-apps.folder", ["modifiedDate"] = Iso(info.LastWriteTimeUtc) };
            }
            return new JObject
            {
                ["id"] = relative,
                ["title"] = info.Name,
                ["mimeType"] = info.Extension == ".csv" ? "text/csv" : "application/octet-stream",
                ["fileSize"] = info.Length.ToString(),
                ["createdDate"] = Iso(info.CreationTimeUtc),
                ["modifiedDate"] = Iso(info.LastWriteTimeUtc),
                ["downloadUrl"] = BaseUrl + "/drive/v2/files/" + relative + "?alt=media"
            };
        }

        /// <summary>
        /// The rows of a CSV file (no quoting) inside an A1 range such as "Sheet1!A1:B3"; a range
        /// that names only the sheet gives every row.
        /// </summary>
        private static JArray Values(string file, string range)
        {
            var rows = File.ReadAllLines(file).Where(l => l.Length > 0).Select(l => l.Split(',')).ToList();
            var cells = Regex.Match(range, @"!([A-Z]+)(\d+):([A-Z]+)(\d+)$");
            if (cells.Success)
            {
                int firstCol = Column(cells.Groups[1].Value), lastCol = Column(cells.Groups[3].Value);
                int firstRow = int.Parse(cells.Groups[2].Value), lastRow = int.Parse(cells.Groups[4].Value);
                rows = rows.Skip(firstRow - 1).Take(lastRow - firstRow + 1).Select(r => r.Skip(firstCol - 1).Take(lastCol - firstCol + 1).ToArray()).ToList();
            }
            return new JArray(rows.Select(r => new JArray(r)));
        }

        private static int Column(string letters)
        {
            return letters.Aggregate(0, (n, c) => n * 26 + c - 'A' + 1);
        }
    }
}
