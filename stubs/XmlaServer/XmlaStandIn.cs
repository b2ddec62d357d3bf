// Stand-in for the Essbase OLAP server (its XMLA provider), which cannot be had here.
// Answers XMLA Discover and Execute (SOAP over HTTP, Basic authentication) on 127.0.0.1 from a
// small cube read from an XML file: data sources, catalogs, cubes, dimensions, measures, and MDX
// of the form SELECT {measures} ON COLUMNS[, {dimension set} ON ROWS] FROM [catalog].[cube] in
// the tabular format, summing the file's cells over each member's descendants.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace XmlaServer
{
    public class XmlaStandIn : IDisposable
    {
        private const string Xmla = "urn:schemas-microsoft-com:xml-analysis";
        private readonly XElement server;
        private readonly HttpListener listener = new HttpListener();
        private Thread thread;

        public XmlaStandIn(string cubeFile, int port)
        {
            server = XElement.Load(cubeFile);
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/aps/XMLA/");
        }

        public int Port { get; private set; }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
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
                try { Answer(context); }
                catch (Exception e) { Console.Error.WriteLine("XMLA stand-in: " + e.Message); }
                finally { try { context.Response.Close(); } catch (Exception) { } }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string text;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                text = reader.ReadToEnd();
            }
            if (!Authorized(context.Request.Headers["Authorization"]))
            {
                context.Response.StatusCode = 401;
                context.Response.KeepAlive = false;
                context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"XMLA\"");
                return;
            }
            var request = XDocument.Parse(text);
            string body;
            try
            {
                body = Handle(request);
            }
            catch (XmlaFault fault)
            {
                body = "<SOAP-ENV:Fault><faultcode>XMLAnalysisError</faultcode><faultstring>" + SecurityElement.Escape(fault.Message) + "</faultstring></SOAP-ENV:Fault>";
            }
            var bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?><SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\"><SOAP-ENV:Body>" + body + "</SOAP-ENV:Body></SOAP-ENV:Envelope>");
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private bool Authorized(string header)
        {
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return false;
            var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            int colon = pair.IndexOf(':');
            if (colon < 0) return false;
            return server.Elements("user").Any(u => (string)u.Attribute("name") == pair.Substring(0, colon) && (string)u.Attribute("password") == pair.Substring(colon + 1));
        }

        private string Handle(XDocument request)
        {
            var discover = request.Descendants(XName.Get("Discover", Xmla)).FirstOrDefault();
            var execute = request.Descendants(XName.Get("Execute", Xmla)).FirstOrDefault();
            var root = discover ?? execute ?? throw new XmlaFault("Neither Discover nor Execute in the request.");
            var properties = root.Descendants(XName.Get("PropertyList", Xmla)).FirstOrDefault();
            var dataSource = (string)properties?.Element(XName.Get("DataSourceInfo", Xmla));
            if (discover != null)
            {
                var requestType = (string)discover.Element(XName.Get("RequestType", Xmla));
                if (requestType != "DISCOVER_DATASOURCES") CheckDataSource(dataSource);
                var restriction = discover.Descendants(XName.Get("RestrictionList", Xmla)).FirstOrDefault();
                Func<string, string> restrict = name => (string)restriction?.Element(XName.Get(name, Xmla));
                return "<DiscoverResponse xmlns=\"" + Xmla + "\"><return>" + Rowset(Discover(requestType, restrict)) + "</return></DiscoverResponse>";
            }
            CheckDataSource(dataSource);
            var statement = (string)execute.Descendants(XName.Get("Statement", Xmla)).FirstOrDefault();
            // Only Content is read, and results are always tabular here, where an XMLA provider
            // can also answer in the multidimensional format.
            bool schemaOnly = (string)properties?.Element(XName.Get("Content", Xmla)) == "Schema";
            return "<ExecuteResponse xmlns=\"" + Xmla + "\"><return>" + ExecuteMdx(statement ?? string.Empty, schemaOnly) + "</return></ExecuteResponse>";
        }

        private void CheckDataSource(string dataSource)
        {
            if (dataSource != (string)server.Attribute("dataSource")) throw new XmlaFault("Data source '" + dataSource + "' does not exist.");
        }

        private IEnumerable<Dictionary<string, string>> Discover(string requestType, Func<string, string> restrict)
        {
            // Only the CATALOG_NAME and CUBE_NAME restrictions filter rows here; an XMLA provider
            // also honours the other restrictions of each rowset.
            var cubes = server.Elements("catalog")
                .Where(c => restrict("CATALOG_NAME") == null || (string)c.Attribute("name") == restrict("CATALOG_NAME"))
                .SelectMany(c => c.Elements("cube"))
                .Where(c => restrict("CUBE_NAME") == null || (string)c.Attribute("name") == restrict("CUBE_NAME"));
            switch (requestType)
            {
                case "DISCOVER_DATASOURCES":
                    return new[] { new Dictionary<string, string> { { "DataSourceName", (string)server.Attribute("dataSource") }, { "DataSourceInfo", (string)server.Attribute("dataSource") }, { "ProviderName", "XMLA stand-in" }, { "AuthenticationMode", "Authenticated" } } };
                case "DBSCHEMA_CATALOGS":
                    return server.Elements("catalog").Select(c => new Dictionary<string, string> { { "CATALOG_NAME", (string)c.Attribute("name") } });
                case "MDSCHEMA_CUBES":
                    return cubes.Select(c => Row(c, "CUBE_TYPE", "CUBE"));
                case "MDSCHEMA_DIMENSIONS":
                    return cubes.SelectMany(c => c.Elements("dimension").Select((d, i) =>
                    {
                        var row = Row(c, "DIMENSION_NAME", (string)d.Attribute("name"));
                        row["DIMENSION_UNIQUE_NAME"] = "[" + d.Attribute("name").Value + "]";
                        row["DIMENSION_ORDINAL"] = i.ToString(CultureInfo.InvariantCulture);
                        row["DIMENSION_TYPE"] = "3";
                        return row;
                    }));
                case "MDSCHEMA_MEASURES":
                    return cubes.SelectMany(c => c.Elements("measure").Select(m =>
                    {
                        var row = Row(c, "MEASURE_NAME", (string)m.Attribute("name"));
                        row["MEASURE_UNIQUE_NAME"] = "[Measures].[" + m.Attribute("name").Value + "]";
                        return row;
                    }));
                default:
                    throw new XmlaFault("Request type " + requestType + " is not supported.");
            }
        }

        private static Dictionary<string, string> Row(XElement cube, string name, string value)
        {
            return new Dictionary<string, string> { { "CATALOG_NAME", (string)cube.Parent.Attribute("name") }, { "CUBE_NAME", (string)cube.Attribute("name") }, { name, value } };
        }

        private static string Rowset(IEnumerable<Dictionary<string, string>> rows)
        {
            var builder = new StringBuilder("<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:rowset\">");
            foreach (var row in rows)
            {
                builder.Append("<row>");
                foreach (var pair in row) builder.Append('<').Append(pair.Key).Append('>').Append(SecurityElement.Escape(pair.Value)).Append("</").Append(pair.Key).Append('>');
                builder.Append("</row>");
            }
            return builder.Append("</root>").ToString();
        }

        private string ExecuteMdx(string mdx, bool schemaOnly)
        {
            // Only this one SELECT form parses here; Essbase accepts full MDX, so other valid
            // statements get a syntax fault.
            var match = Regex.Match(mdx.Trim(), @"^SELECT\s+(?<cols>.+?)\s+ON\s+(COLUMNS|0)\s*(,\s*(?<rows>.+?)\s+ON\s+(ROWS|1))?\s+FROM\s+(?<cube>\S+)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!match.Success) throw new XmlaFault("Syntax error in MDX statement: " + mdx);
            var names = Regex.Matches(match.Groups["cube"].Value, @"\[([^\]]*)\]").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            var cube = server.Elements("catalog").Where(c => names.Count == 2 && (string)c.Attribute("name") == names[0])
                .SelectMany(c => c.Elements("cube")).FirstOrDefault(c => (string)c.Attribute("name") == names.Last());
            if (cube == null) throw new XmlaFault("Cube " + match.Groups["cube"].Value + " does not exist.");

            var measures = ResolveSet(cube, match.Groups["cols"].Value).ToList();
            if (measures.Any(m => m.Name.LocalName != "measure")) throw new XmlaFault("Only measures can be placed on COLUMNS.");
            var rowMembers = match.Groups["rows"].Success ? ResolveSet(cube, match.Groups["rows"].Value).ToList() : new List<XElement>();
            var rowDimension = rowMembers.Select(Dimension).Distinct().ToList();
            // A real MDX server can cross-join several dimensions on one axis; here that gives a
            // fault.
            if (rowDimension.Count > 1) throw new XmlaFault("Only one dimension can be placed on ROWS.");

            var columns = new List<string[]>();
            if (rowDimension.Count == 1)
            {
                var d = rowDimension[0].Attribute("name").Value;
                columns.Add(new[] { "[" + d + "].[" + d + "].[MEMBER_CAPTION]", "xsd:string" });
            }
            columns.AddRange(measures.Select(m => new[] { "[Measures].[" + m.Attribute("name").Value + "]", (string)m.Attribute("type") ?? "xsd:double" }));

            var builder = new StringBuilder("<root xmlns=\"urn:schemas-microsoft-com:xml-analysis:rowset\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:sql=\"urn:schemas-microsoft-com:xml-sql\">");
            builder.Append("<xsd:schema><xsd:complexType name=\"root\"><xsd:sequence><xsd:element name=\"row\" type=\"row\" minOccurs=\"0\" maxOccurs=\"unbounded\"/></xsd:sequence></xsd:complexType><xsd:complexType name=\"row\"><xsd:sequence>");
            for (int i = 0; i < columns.Count; i++)
            {
                builder.AppendFormat("<xsd:element minOccurs=\"0\" name=\"C{0}\" type=\"{1}\" sql:field=\"{2}\"/>", i, columns[i][1], SecurityElement.Escape(columns[i][0]));
            }
            builder.Append("</xsd:sequence></xsd:complexType></xsd:schema>");
            if (!schemaOnly)
            {
                var rowList = rowMembers.Count > 0 ? rowMembers.Cast<XElement>() : new XElement[] { null };
                foreach (var member in rowList)
                {
                    builder.Append("<row>");
                    int c = 0;
                    if (member != null) builder.AppendFormat("<C{0}>{1}</C{0}>", c++, SecurityElement.Escape(member.Attribute("name").Value));
                    foreach (var measure in measures)
                    {
                        var value = Aggregate(cube, member, measure.Attribute("name").Value);
                        // Empty cells are left out, as the XMLA tabular format does.
                        if (value.HasValue) builder.AppendFormat("<C{0}>{1}</C{0}>", c, value.Value.ToString("R", CultureInfo.InvariantCulture));
                        c++;
                    }
                    builder.Append("</row>");
                }
            }
            return builder.Append("</root>").ToString();
        }

        private static XElement Dimension(XElement member)
        {
            return member.AncestorsAndSelf("dimension").First();
        }

        private static double? Aggregate(XElement cube, XElement member, string measure)
        {
            var names = member == null ? null : new HashSet<string>(member.DescendantsAndSelf().Select(m => (string)m.Attribute("name")));
            var dimension = member == null ? null : Dimension(member).Attribute("name").Value;
            var values = cube.Elements("cell")
                .Where(cell => member == null || names.Contains((string)cell.Attribute(dimension)))
                .Select(cell => (string)cell.Attribute(measure)).Where(v => v != null)
                .Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToList();
            // Every value is a plain sum over the member's descendants; Essbase consolidates by
            // each member's own operator and formulas, so totals can differ.
            return values.Count == 0 ? (double?)null : values.Sum();
        }

        /// <summary>
        /// A set: {a, b} of [Dim].Members, [Dim].Children, [Dim].[Member] or [Measures].[Name].
        /// </summary>
        private static IEnumerable<XElement> ResolveSet(XElement cube, string set)
        {
            foreach (var item in set.Trim().TrimStart('{').TrimEnd('}').Split(','))
            {
                var text = item.Trim();
                var parts = Regex.Matches(text, @"\[([^\]]*)\]").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                var function = Regex.Match(text, @"\.(Members|Children)$", RegexOptions.IgnoreCase).Groups[1].Value.ToLowerInvariant();
                if (parts.Count == 0) throw new XmlaFault("Unknown set item " + text);
                if (parts[0].Equals("Measures", StringComparison.OrdinalIgnoreCase))
                {
                    var measures = cube.Elements("measure").Where(m => parts.Count == 1 || (string)m.Attribute("name") == parts.Last()).ToList();
                    if (measures.Count == 0) throw new XmlaFault("Unknown member " + text);
                    foreach (var m in measures) yield return m;
                    continue;
                }
                var dimension = cube.Elements("dimension").FirstOrDefault(d => (string)d.Attribute("name") == parts[0]) ?? throw new XmlaFault("Unknown dimension " + parts[0]);
                var member = parts.Count == 1 ? dimension : dimension.Descendants("member").FirstOrDefault(m => (string)m.Attribute("name") == parts.Last()) ?? throw new XmlaFault("Unknown member " + text);
                var members = function == "members" ? member.Descendants("member") : function == "children" ? member.Elements("member") : new[] { member };
                foreach (var m in members) yield return m;
            }
        }

        private class XmlaFault : Exception
        {
            public XmlaFault(string message) : base(message) { }
        }
    }
}
