using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Script.Serialization;
using Garvovex.QvwLibrary.Tests;
using Xunit;

namespace QvExport.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// This folder is shared by both tests and is never cleaned.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "QvExport.Tests");

        // Runs the program's Main as the start command does; gives the exit code and the error text.
        static int Run(out string stderr, params string[] args)
        {
            // Only a non-public Main is found by this lookup.
            var main = Assembly.Load("QvExport").GetType("Garvovex.QvExport.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            var error = new StringWriter();
            var saved = Console.Error;
            Console.SetError(error);
            try
            {
                main.Invoke(null, new object[] { args });
                return Environment.ExitCode;
            }
            finally
            {
                // ExitCode is process-wide; resetting it keeps later runs and the test host's own
                // exit code unaffected.
                Environment.ExitCode = 0;
                Console.SetError(saved);
                stderr = error.ToString();
            }
        }

        static Dictionary<string, object> Json(string path)
        {
            return (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(File.ReadAllText(path));
        }

        [Fact]
        public void ExportsDocumentAsJson()
        {
            Directory.CreateDirectory(Dir);
            string doc = Path.Combine(Dir, "doc.qvw");
            // Written with no embedded files.
            QvwTestDocument.Write(doc, false);
            string outDir = Path.Combine(Dir, "out");

            Assert.Equal(0, Run(out string stderr, doc, outDir));
            Assert.Equal("", stderr);

            // Part of the folder name varies, so it is found by pattern.
            string props = Directory.GetDirectories(outDir, "raw-*-props").Single();
            var app = Json(Path.Combine(props, "app.json"));
            Assert.Equal(1200, app["BuildNumber"]);
            Assert.Equal("Sales", ((Dictionary<string, object>)app["DocProperties"])["WindowTitle"]);
            Assert.Equal(new object[] { "Document\\SH01" }, (object[])app["LayoutProperties"]);

            var variables = (object[])new JavaScriptSerializer().DeserializeObject(File.ReadAllText(Path.Combine(props, "variables.json")));
            var first = (Dictionary<string, object>)variables[0];
            Assert.Equal(2, variables.Length);
            Assert.Equal("=Today()", first["Expression"]);
            Assert.Equal("vToday", ((Dictionary<string, object>)first["Properties"])["Name"]);

            var sheet = Json(Path.Combine(props, "sheets", "SH01.sheet.json"));
            Assert.Equal("Main", sheet["Name"]);
            Assert.Equal(2, ((object[])sheet["ChildObjects"]).Length);

            var listBox = Json(Path.Combine(props, "objects", "LB01.listbox.json"));
            Assert.Equal("Region", ((Dictionary<string, object>)listBox["Def"])["Name"]);
            var text = Json(Path.Combine(props, "objects", "TX01.textobject.json"));
            // Bmp holds the path of the image file that was written out, not the image bytes.
            string image = (string)((Dictionary<string, object>)text["Layout"])["Bmp"];
            Assert.Equal(QvwTestDocument.Image, File.ReadAllBytes(image));
        }

        [Fact]
        public void ExitCodesForErrors()
        {
            Directory.CreateDirectory(Dir);
            // A missing document gives exit code 1, and section access gives 2.
            Assert.Equal(1, Run(out string stderr, Path.Combine(Dir, "missing.qvw"), Dir));
            Assert.StartsWith("QvExport Error: ", stderr);

            string doc = Path.Combine(Dir, "secure.qvw");
            QvwTestDocument.Write(doc, true);
            Assert.Equal(2, Run(out stderr, doc, Dir));
            Assert.Contains("QvExport Error: Section access is not supported", stderr);
        }
    }
}
