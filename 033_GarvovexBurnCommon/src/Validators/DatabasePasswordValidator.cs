/*
 * Checks a PostgreSQL superuser password in one of two ways. One reads pg_hba.conf to see whether
 * any active rule mentions md5. The other runs psql with the password supplied through a temporary
 * pgpass.conf under APPDATA and judges the result by psql's exit code. The password file is
 * written before psql starts and restored or removed in a finally block afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Text.RegularExpressions;
using Garvovex.Burn.Common.Extensions;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Validators
{
    public class DatabasePasswordValidator : IDatabasePasswordValidator
    {
        public bool EmptySuperUserPasswordIsAccepted(string postgresDBdir)
        {
            using (var sr = new StreamReader(postgresDBdir + @"\pg_hba.conf"))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // Trimming first means indented comment lines such as "  # note" are skipped
                    // as well.
                    line = line.Trim();
                    if (line.Length > 0 && '#' != line[0])
                        if (line.Contains("md5"))
                        {
                            return false;
                        }
                }
            }

            return true;
        }
        
        public bool ValidateSuperUserPassword(string port, string superUser, string superPass, string postgresDir)
        {
            var exitCode = -1;

            // %APPDATA%\postgresql\pgpass.conf is the file libpq reads passwords from on Windows,
            // which is why the password is written there.
            var applicationData = Environment.GetEnvironmentVariable("APPDATA") + @"\postgresql";
            var pgpassPath = applicationData + @"\pgpass.conf";
            var folderExisted = Directory.Exists(applicationData);
            // The existing file's bytes are kept so they can be written back exactly afterwards.
            var previousPgpass = File.Exists(pgpassPath) ? File.ReadAllBytes(pgpassPath) : null;
            
            Directory.CreateDirectory(applicationData);            
            try
            {
            var streamWriter = File.CreateText(pgpassPath);
            // Follows the pgpass format host:port:database:user:password. Backslashes and colons
            // in the password are escaped, so a colon cannot end the field early; "a:b\c" is
            // written as "a\:b\\c".
            streamWriter.WriteLine("localhost:{0}:QSR:{1}:{2}", port, superUser, (superPass ?? string.Empty).Replace(@"\", @"\\").Replace(":", @"\:"));
            streamWriter.Close();
            var stdOutput = new System.Collections.Generic.List<string>();
            var errorOutput = new System.Collections.Generic.List<string>();
            using (var process = new Process())
            {
                var startInfo = new ProcessStartInfo
                {
                    FileName = $"{postgresDir}psql.exe",
                    Arguments = $"-U {QuoteArgument(superUser)} -p {QuoteArgument(port)} QSR -w",
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };
                process.StartInfo = startInfo;
                process.OutputDataReceived += (sender, args) =>
                { 
                    if (!String.IsNullOrEmpty(args.Data))
                        stdOutput.Add(args.Data); 
                };
                process.ErrorDataReceived += (sender, args) =>
                { 
                    if (!String.IsNullOrEmpty(args.Data))
                        errorOutput.Add(args.Data); 
                };
                process.Start();
                // Reading both streams asynchronously keeps the redirected pipes drained, so psql
                // cannot stall on a full buffer before WaitForExit returns.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // Sending \q makes psql quit as soon as it has connected, so the exit code only
                // shows whether the login succeeded.
                process.StandardInput.WriteLine(@"\q");
                process.WaitForExit();
                exitCode = process.ExitCode;
            }
            
            }
            finally
            {
                // Restores any pgpass file the user had, or removes the one written here, so the
                // plaintext password does not stay on disk. The folder is deleted only if it was created here.
                if (previousPgpass != null)
                    File.WriteAllBytes(pgpassPath, previousPgpass);
                else if (folderExisted)
                    File.Delete(pgpassPath);
                else
                    Directory.Delete(applicationData, recursive: true);
            }
            // Only exit code 0 counts as a valid password. If an exception is thrown earlier, it
            // propagates once the cleanup has run.
            if(exitCode == 0)
            {                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Quotes a value for a Windows command line. Backslashes before a quote are doubled and
        /// the quote is escaped, and trailing backslashes are doubled so they cannot escape the
        /// closing quote. For example, ab"c becomes "ab\"c", dir\ becomes "dir\\", and null becomes
        /// "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            var escaped = Regex.Replace(value ?? string.Empty, @"(\\*)""", @"$1$1\""");
            escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");
            return "\"" + escaped + "\"";
        }
    }
}
