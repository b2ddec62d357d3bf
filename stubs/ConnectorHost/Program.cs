// The connector host stand-in (the engine is not available here): starts a connector program
// with a pipe name and runs a script of commands against it, printing every reply and the rows
// of each load. Script lines:
//   connect <connection string>        QvxConnect; the string is also used by the json lines
//   json <method> [p1|p2|...]          a JSON request (QvxGenericCommand)
//   sql <query> | select <rest>        a load of the query after the SQL keyword (or of a whole SELECT line),
//                                      as the engine passes it:
//                                      QvxExecute, the QVX rows, QvxGetExecuteError
//   disconnect | terminate
//   # comment
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GarvovexView.Qvx.QvxLibrary;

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
            foreach (var raw in script)
            {
                var line = raw.Trim();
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
                        var request = "{\"method\":" + Quote(method) + ",\"connectionString\":" + Quote(connectionString) + ",\"params\":[" + string.Join(",", parameters.Select(Quote)) + "]}";
                        Print(output, session.Send(QvxCommand.QvxGenericCommand, request));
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

        private static string Quote(string value)
        {
            return value == null ? "null" : "\"" + string.Concat(value.Select(c => c == '"' || c == '\\' ? "\\" + c : c < ' ' ? "\\u" + ((int)c).ToString("x4") : c.ToString())) + "\"";
        }
    }
}
