// Stand-in for the data market's REST API, which cannot be had here. Serves on 127.0.0.1, from the
// files of a data folder:
//   inventory.json?packages=A,B     inventory.json, listing the datasets of those packages and the free ones (no package)
//   information.json?ds=<id>        <id>.json of a dataset the inventory lists
//   table.csv?ds=<selection>        the rows of <id>.csv, as codes
//   measures.csv?ds=<selection>     the same rows, each dimension (from <id>.json) as its labels
// A selection is <id>[!<column>=<value>[:<column>=<value>...]] (values compared ignoring case), with the
// further parameters mindate, maxdate (most-recent: the latest time only), dim=<dimension> (its values:
// id,label) and rowlimit. A CSV reply ends with its end marker, a blank line. An unknown dataset is 404.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json.Linq;

namespace DataMarketApi
{
    public class DataMarketStandIn : IDisposable
    {
        private readonly string folder;
        private readonly HttpListener listener = new HttpListener();

        public DataMarketStandIn(string folder, int port)
        {
            this.folder = folder;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            try { listener.Stop(); } catch (ObjectDisposedException) { }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context.Request, context.Response); }
                catch (Exception e) { Console.Error.WriteLine("Data market stand-in: " + e.Message); }
                finally { try { context.Response.Close(); } catch (Exception) { } }
            }
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            // A request too long for a URL comes as a POST of its query string.
            var query = request.HttpMethod == "POST" ? HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd()) : request.QueryString;
            var name = Path.GetFileName(request.Url.AbsolutePath);
            string body;
            try
            {
                body = name == "inventory.json" ? Inventory(query["packages"]).ToString()
                    : name == "information.json" ? File.ReadAllText(DatasetFile(query["ds"], ".json"))
                    : name == "table.csv" || name == "measures.csv" ? Table(query, name == "measures.csv")
                    : throw new KeyNotFoundException("No such resource: " + name);
            }
            catch (Exception e) when (e is KeyNotFoundException || e is ArgumentException)
            {
                response.StatusCode = e is KeyNotFoundException ? 404 : 400;
                body = e.Message;
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            response.ContentType = name.EndsWith(".csv") ? "text/csv; charset=utf-8" : "application/json; charset=utf-8";
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private JObject Inventory(string packages)
        {
            var inventory = JObject.Parse(File.ReadAllText(Path.Combine(folder, "inventory.json")));
            var wanted = (packages ?? string.Empty).Split(',');
            inventory["datasets"] = new JArray(inventory["datasets"].Where(d => d["package"] == null || wanted.Contains((string)d["package"])));
            return inventory;
        }

        /// <summary>The file of a dataset the inventory lists (whatever its package).</summary>
        private string DatasetFile(string id, string extension)
        {
            var all = JObject.Parse(File.ReadAllText(Path.Combine(folder, "inventory.json")))["datasets"];
            if (id == null || !all.Any(d => (string)d["id"] == id)) throw new KeyNotFoundException("No dataset " + id);
            return Path.Combine(folder, id + extension);
        }

        private string Table(NameValueCollection query, bool labels)
        {
            var selection = query["ds"] ?? string.Empty;
            int bang = selection.IndexOf('!');
            var id = bang < 0 ? selection : selection.Substring(0, bang);
            var dimensions = JObject.Parse(File.ReadAllText(DatasetFile(id, ".json")))["dimensions"];
            var lines = File.ReadAllLines(DatasetFile(id, ".csv"));
            var header = lines[0].Split(',');
            var rows = lines.Skip(1).Select(l => l.Split(',')).ToList();
            foreach (var condition in bang < 0 ? new string[0] : selection.Substring(bang + 1).Split(':'))
            {
                var parts = condition.Split('=');
                int column = Column(header, parts[0]);
                rows = rows.Where(r => string.Equals(r[column], parts.Length > 1 ? parts[1] : null, StringComparison.OrdinalIgnoreCase)).ToList();
            }
            int time = Column(header, "time");
            if (query["mindate"] != null) rows = rows.Where(r => string.CompareOrdinal(r[time], query["mindate"]) >= 0).ToList();
            if (query["maxdate"] == "most-recent")
            {
                var latest = rows.Select(r => r[time]).DefaultIfEmpty().Max();
                rows = rows.Where(r => r[time] == latest).ToList();
            }
            else if (query["maxdate"] != null) rows = rows.Where(r => string.CompareOrdinal(r[time], query["maxdate"]) <= 0).ToList();

            Func<string, string, string> label = (dimension, code) =>
                (string)dimensions.FirstOrDefault(d => (string)d["id"] == dimension)?["values"].FirstOrDefault(v => (string)v["id"] == code)?["label"] ?? code;
            if (query["dim"] != null)
            {
                int column = Column(header, query["dim"]);
                header = new[] { "id", "label" };
                rows = rows.Select(r => r[column]).Distinct().Select(code => new[] { code, label(query["dim"], code) }).ToList();
            }
            else if (labels)
            {
                rows = rows.Select(r => r.Select((value, i) => label(header[i], value)).ToArray()).ToList();
                header = header.Select(h => (string)dimensions.FirstOrDefault(d => (string)d["id"] == h)?["label"] ?? h).ToArray();
            }
            if (int.TryParse(query["rowlimit"], out var limit)) rows = rows.Take(limit).ToList();

            var csv = new StringBuilder();
            foreach (var row in new[] { header }.Concat(rows))
            {
                csv.Append(string.Join(",", row.Select(v => v.IndexOfAny(new[] { ',', '"', '\n' }) < 0 ? v : "\"" + v.Replace("\"", "\"\"") + "\""))).Append('\n');
            }
            return csv.Append('\n').ToString();
        }

        private static int Column(string[] header, string name)
        {
            int column = Array.FindIndex(header, h => string.Equals(h, name, StringComparison.OrdinalIgnoreCase));
            if (column < 0) throw new ArgumentException("No column " + name);
            return column;
        }
    }
}
