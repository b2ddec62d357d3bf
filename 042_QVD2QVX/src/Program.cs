/*
 * Converts one data file named on the command line into another format by building a load script
 * for an app reached over a local websocket endpoint. Main checks the arguments through
 * ReadParameters, which fills the shared static config. It then finds or creates the app and two
 * folder connections by name: one for the source file's folder and one for the current directory.
 * It sets a script that loads the table through the first connection and stores it through the
 * second, then reloads, saves and deletes the app.
 */
using Garvovex.Engine;

using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace QVD2QVX
{
    class Program
    {
        public class execConfig
        {
            public string sourceFile { get; set; }
        }
        private static execConfig config = new execConfig();

        /// <summary>
        /// Returns 0 when a source path was given and 10 when the argument list is empty; only
        /// args[0] is read and any further arguments are ignored.
        /// </summary>
        private static int ReadParameters(string[] args)
        {
            int ok = 0;
            // Reset first so the field holds an empty string rather than null when the argument is
            // missing.
            config.sourceFile = "";

            if (args.Count() < 1)
            {
                Console.WriteLine(String.Format("FINISH STATUS=ERROR. FINISH STATUS=ERROR. Parameters missing"));
                ok = 10;
            }
            else
            {
                config.sourceFile = args[0];
            }

            return ok;
        }

        private static void Usage()
        {
            Console.WriteLine($"");
            Console.WriteLine($"===QVX2QVX===");
            Console.WriteLine($"");
            Console.WriteLine($"QVD2QVX");
            Console.WriteLine($"");
            Console.WriteLine($"QVX2QVX file.qvd");
            Console.WriteLine($"");
        }

        static void Main(string[] args)
        {
            string ConnName;
            string ConnName2;

            int r = ReadParameters(args);
            // Any nonzero status prints usage and leaves Main before the endpoint is contacted.
            if (r != 0) { Usage(); return; }

            var hub = Location.FromUri(new Uri("ws://127.0.0.1:4848"));

            ConnName = "QVD2QVX";
            ConnName2 = ConnName + "2";

            Console.WriteLine("SOURCE:" + config.sourceFile);

            // For "data/sales.qvd", tableName is "sales" and pathQVD is the absolute path of
            // "data", resolved against the current directory.
            string tableName = System.IO.Path.GetFileNameWithoutExtension(config.sourceFile);
            string pathQVD = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(config.sourceFile));

            hub.AsDirectConnectionToPersonalEdition();

            var uniqueAppName = ConnName;

            var appId = hub.AppWithNameOrCreate(uniqueAppName);

            var app = hub.App(appId);

            // Create a connection to the source QVD
            var connection = app.GetConnections().FirstOrDefault(c => c.Name == ConnName);
            // An existing connection with this name is reused as found, so its folder is not reset
            // to this run's source folder; the same holds for the second connection.
            if (connection == null)
            {
                connection = new Connection();
                connection.Name = ConnName;
                connection.Type = "folder";
                connection.ConnectionString = pathQVD;
                app.CreateConnection(connection);
            }

            // create a connecction to the target QVX
            var connection2 = app.GetConnections().FirstOrDefault(c => c.Name == ConnName2);
            if (connection2 == null)
            {
                connection2 = new Connection();
                connection2.Name = ConnName2;
                connection2.Type = "folder";
                // The output file is written to the process's working directory, not beside the
                // source.
                connection2.ConnectionString = System.IO.Directory.GetCurrentDirectory();
                app.CreateConnection(connection2);
            }

            var script = app.GetScript();

            string formatScript = "";
            formatScript = "SET ThousandSep=',';";
            formatScript += "SET DecimalSep='.';";
            formatScript += "SET MoneyThousandSep=',';";
            formatScript += "SET MoneyDecimalSep='.';";
            formatScript += "SET MoneyFormat='XDR#,##0.00;-XDR#,##0.00';";
            formatScript += "SET TimeFormat='hh:mm:ss';";
            formatScript += "SET DateFormat='D/M/YYYY';";
            formatScript += "SET TimestampFormat='D/M/YYYY hh:mm:ss[.fff]';";
            formatScript += "SET FirstWeekDay=0;";
            formatScript += "SET BrokenWeeks=1;";
            formatScript += "SET ReferenceDay=0;";
            formatScript += "SET FirstMonthOfYear=1;";
            formatScript += "SET CollationLocale='es-419';";
            formatScript += "SET MonthNames='Ene.;Feb.;Mar.;Abr.;May.;Jun.;Jul.;Ago.;Sept.;Oct.;Nov.;Dic.';";
            formatScript += "SET LongMonthNames='Enero;Febrero;Marzo;Abril;Mayo;Junio;Julio;Agosto;Septiembre;Octubre;Noviembre;Diciembre';";
            formatScript += "SET DayNames='lun.;mar.;mié.;jue.;vie.;sáb.;dom.';";
            formatScript += "SET LongDayNames='lunes;martes;miércoles;jueves;viernes;sábado;domingo';";

            formatScript = formatScript + "TABLA:LOAD * FROM [lib://" + ConnName + @"/" + tableName + ".QVD](qvd);STORE TABLA INTO [lib://" + ConnName2 + "/" + tableName + ".QVX] (QVX)";

            app.SetScript(formatScript);

            // A failed reload is reported; the app is saved and deleted whether or not the
            // store succeeded.
            bool OK = app.DoReload();
            if (!OK)
            {
                Console.WriteLine("FINISH STATUS=ERROR. Reload failed");
                // The nonzero exit code lets a calling script detect the failure.
                Environment.ExitCode = 1;
            }

            app.DoSave();

            var deleted = hub.Delete(appId);
        }

    }
}
