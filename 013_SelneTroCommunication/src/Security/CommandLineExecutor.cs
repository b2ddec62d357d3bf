/*
 * Runs netsh or certutil with the given arguments synchronously inside its constructor and logs
 * the process's standard output at debug level. Failures while starting or reading the process are
 * logged and swallowed, so callers are not told whether the command succeeded. A null log manager
 * or an unknown Command throws before anything runs, because both checks sit outside the try.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Security.Permissions;
using SelneTro.Communication.Log;
using SelneTro.Communication.Security.Exceptions;

namespace SelneTro.Communication.Security
{
    public class CommandLineExecutor
    {
        private static readonly Type DeclaringType = MethodBase.GetCurrentMethod().DeclaringType;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public CommandLineExecutor(ICommLogManager commLogManager, Command cmd, string args)
        {
            if (commLogManager == null)
            {
                throw new ArgumentNullException("commLogManager");
            }
            ICommLog logger = commLogManager.GetLogger(CommLogFacility.Security, DeclaringType);
            var commandName = GetCommand(cmd);
            var cmdLine = commandName + " " + args;
            try
            {
                using (Process process = new Process())
                {
                    var startInfo = process.StartInfo;
                    startInfo.FileName = commandName;
                    startInfo.Arguments = args;
                    startInfo.ErrorDialog = true;
                    startInfo.CreateNoWindow = true;
                    startInfo.RedirectStandardOutput = true;
                    // UseShellExecute must be false for RedirectStandardOutput to work.
                    startInfo.UseShellExecute = false;
                    process.Start();
                    // Output is read to the end before WaitForExit; waiting first could block
                    // forever once the child fills the output pipe.
                    logger.DebugFormat("Result output for command line '{0}': {1}", cmdLine, process.StandardOutput.ReadToEnd());
                    process.WaitForExit();

                }
            }
            catch (Exception e)
            {
                logger.Error("When doing '" + cmdLine + "'", e);
            }
        }

        private static String GetCommand(Command cmd)
        {
            switch (cmd)
            {
                case Command.NETSH:
                    return "netsh";
                case Command.CERT_UTIL:
                    return "certutil";
                default:
                    throw new ArgumentOutOfRangeException("cmd");
            }
        }

    }
}
