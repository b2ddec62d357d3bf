// The connector host stand-in (the engine is not available here): starts a connector program
// with a pipe name and runs a script of commands against it, printing every reply and the rows
// of each load. Script lines:
//   connect <connection string>        QvxConnect; the string is also used by the json lines
//   json <method> [p1|p2|...]          a JSON request (QvxGenericCommand)
//   sql <query> | select <rest>        a load of the query after the SQL keyword (or of a whole SELECT line),
//                                      as the engine passes it:
//                                      QvxExecute, the QVX rows, QvxGetExecuteError
//   load <file load statement>         a file load (e.g. LOAD * FROM [\folder\file.csv] (txt)): the data pipe carries
//                                      the file, read here as delimited text with its labels in the first line
//   oauth [p1|p2|...]                  the user's part of a sign-in: getAuthenticateUrl, the sign-in page (its
//                                      redirect carries the code), getToken with the redirect's query; the fields
//                                      of the token become ${name} values of the lines that follow
//   disconnect | terminate
//   # comment
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using GarvovexView.Qvx.QvxLibrary;
using Newtonsoft.Json.Linq;

namespace ConnectorHost
{
    public static class Program
    {
        /// <summary>
        /// Arguments: the connector program and the script file; "name=value" arguments replace ${name} in the script
        /// and go to the program too.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: ConnectorHost <connector.exe> <script file> [name=value ...]");
                return 2;
            }
            var values = args.Skip(2).Where(a => a.Contains("=")).ToArray();
            var script = File.ReadAllLines(args[1]).Select(line => values.Aggregate(line, (l, a) => l.Replace("${" + a.Substring(0, a.IndexOf('=')) + "}", a.Substring(a.IndexOf('=') + 1))));
            using (var session = new ConnectorSession(Path.GetFullPath(args[0]), "host-user", values))
            {
                return Run(session, script, Console.Out);
            }
        }

        public static int Run(ConnectorSession session, System.Collections.Generic.IEnumerable<string> script, TextWriter output)
        {
            string connectionString = null;
            var values = new System.Collections.Generic.Dictionary<string, string>();
            foreach (var raw in script)
            {
                var line = values.Aggregate(raw, (l, v) => l.Replace("${" + v.Key + "}", v.Value)).Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int space = line.IndexOf(' ');
                var verb = space < 0 ? line : line.Substring(0, space);
                var rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
                output.WriteLine("> " + line);
                switch (verb.ToLowerInvariant())
                {
                    case "connect":
                        connectionString = rest;
                        Print(output, session.Send(QvxCommand.QvxConnect, rest));
                        break;
                    case "json":
                        int split = rest.IndexOf(' ');
                        var method = split < 0 ? rest : rest.Substring(0, split);
                        var parameters = split < 0 ? new string[0] : rest.Substring(split + 1).Split('|');
                        Print(output, session.Send(QvxCommand.QvxGenericCommand, Request(method, connectionString, parameters)));
                        break;
                    case "oauth":
                        var urlReply = session.Send(QvxCommand.QvxGenericCommand, Request("getAuthenticateUrl", connectionString, rest.Split('|')));
                        Print(output, urlReply);
                        // A refused sign-in (e.g. no parameter key set) answers success false with its reason, printed above.
                        if (!(bool)JObject.Parse(urlReply.OutputValues[0])["success"]) break;
                        // The API roots are mapped as the connectors map them (APICONNECTOR_API_ROOTS), so the stand-in's page answers.
                        var signIn = APIConnectorInterfaces.Helpers.Web.CreateWebRequestWithProxyAndOtherDefaults((string)JObject.Parse(urlReply.OutputValues[0])["qResult"]);
                        signIn.AllowAutoRedirect = false;
                        string redirect;
                        using (var response = signIn.GetResponse())
                        {
                            redirect = response.Headers["Location"];
                        }
                        // The redirect page hands on its query and its own version (the page v3.htm gives version=v3).
                        var page = new Uri(redirect);
                        var tokenReply = session.Send(QvxCommand.QvxGenericCommand, Request("getToken", connectionString, new[] { page.Query.TrimStart('?') + "&version=" + Path.GetFileNameWithoutExtension(page.AbsolutePath) }));
                        Print(output, tokenReply);
                        var token = (string)JObject.Parse(tokenReply.OutputValues[0])["qResult"];
                        foreach (var field in token == null ? new JProperty[0] : JObject.Parse(token).Properties()) values[field.Name] = (string)field.Value;
                        break;
                    case "load":
                        var fileReply = session.LoadFile(line, out var file, out var fileError);
                        Print(output, fileReply);
                        if (file != null)
                        {
                            var lines = Encoding.UTF8.GetString(file).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (var fileLine in lines) output.WriteLine("  " + string.Join(" | ", fileLine.Split(',')));
                            output.WriteLine("  " + Math.Max(lines.Length - 1, 0) + " rows");
                            output.Write("  execute error: ");
                            Print(output, fileError);
                        }
                        break;
                    case "sql":
                    case "select":
                        var reply = session.Load(verb.ToLowerInvariant() == "sql" ? rest : line, out var header, out var rows, out var executeError);
                        Print(output, reply);
                        if (header != null)
                        {
                            output.WriteLine("  table " + header.TableName + ": " + string.Join(" | ", header.Fields.Select(f => f.FieldName + " (" + f.Type + ")")));
                            foreach (var row in rows) output.WriteLine("  " + string.Join(" | ", row.Select(v => v == null ? "<null>" : Convert.ToString(v, CultureInfo.InvariantCulture))));
                            output.WriteLine("  " + rows.Count + " rows");
                            output.Write("  execute error: ");
                            Print(output, executeError);
                        }
                        break;
                    case "disconnect":
                        Print(output, session.Send(QvxCommand.QvxDisconnect));
                        break;
                    case "terminate":
                        Print(output, session.Send(QvxCommand.QvxTerminate));
                        return 0;
                    default:
                        output.WriteLine("  unknown script command " + verb);
                        return 2;
                }
            }
            return 0;
        }

        private static void Print(TextWriter output, QvxReply reply)
        {
            output.WriteLine("  " + reply.Result + (reply.ErrorMessage != null ? " error: " + reply.ErrorMessage : string.Empty)
                + string.Concat((reply.OutputValues ?? new string[0]).Select(v => Environment.NewLine + "  " + v)));
        }

        private static string Request(string method, string connectionString, string[] parameters)
        {
            return "{\"method\":" + Quote(method) + ",\"connectionString\":" + Quote(connectionString) + ",\"params\":[" + string.Join(",", parameters.Select(Quote)) + "]}";
        }

        private static string Quote(string value)
        {
            return value == null ? "null" : "\"" + string.Concat(value.Select(c => c == '"' || c == '\\' ? "\\" + c : c < ' ' ? "\\u" + ((int)c).ToString("x4") : c.ToString())) + "\"";
        }
    }
}
