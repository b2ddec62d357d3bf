/*
 * Command-line entry point that loads a QlikView document without table data and exports its
 * properties as JSON under an output directory. Load errors are reported on standard error and
 * through the process exit code.
 */
using Garvovex.Qdl;
using Garvovex.QvwLibrary;
using System;
using System.Linq;

namespace Garvovex.QvExport
{
    class Program
    {
        /// <summary>
        /// "-wait" may appear anywhere. The first other argument is the document path, and any
        /// later one sets the output directory, the last one winning. Without a document argument
        /// nothing is exported.
        /// </summary>
        static void Main(string[] args)
        {
            string qvwFileName = null;
            bool wait = false;

            var outputDir = Environment.CurrentDirectory;

            foreach (var arg in args)
            {
                switch (arg)
                {
                    case "-wait":
                        wait = true;
                        continue;
                    default:
                        if (qvwFileName == null)
                        {
                            qvwFileName = arg;
                            continue;
                        }
                        else
                        {
                            outputDir = arg;
                            continue;
                        }
                }
            }

            if (qvwFileName != null)
            {
                try
                {
                    var qvwFile = new QvwFile(qvwFileName, inclTable: false);
                    if (qvwFile.Errors.Any())
                    {
                        foreach (var error in qvwFile.Errors)
                        {
                            Console.Error.WriteLine("QvExport Error: " + error.Key);
                            if (error.Value != null)
                                Console.Error.WriteLine("QvExport StackTrace: " + error.Value);
                        }
                        // Exit code 2 marks a document with section access, otherwise 1. The throw
                        // reaches the NotSupportedException handler, which prints the message and
                        // keeps this code.
                        Environment.ExitCode = qvwFile.HasSectionAccess ? 2 : 1;
                        throw new NotSupportedException("One or more errors occured during export of document");
                    }
                    JsonWriter.Write(qvwFile, outputDir);
                }
                catch (NotSupportedException ex)
                {
                    Console.Error.WriteLine("QvExport Error: " + ex.Message);
                }
                catch (Exception ex)
                {
                    // Any other failure, including one during the export, sets exit code 1.
                    Environment.ExitCode = 1;
                    Console.Error.WriteLine("QvExport Error: " + ex.Message);
                }
            }

            // Keeps the console open until a key is pressed, whether or not the export succeeded.
            if (wait)
            {
                Console.WriteLine("Press any key to continue");
                Console.ReadKey();
            }
        }
    }
}
