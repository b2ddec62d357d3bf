/*
 * Ties the current process to a running Visual Studio instance over COM automation.
 * GetDebugArgument asks running DTE objects whether they already debug this process and turns the
 * answer into a command-line flag. AttachToVS makes one version attach to this process.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace Garvovex.Printing.Rendering.CefSharp
{
    static class Debugging
    {
        /// <summary>
        /// Retries code every 100 ms while it throws a COMException with this one HRESULT, with no
        /// retry limit; any other COMException is rethrown.
        /// </summary>
        public static T ExecAndAvoidComExceptions<T>(Func<T> code)
        {
            while (true)
            {
                try
                {
                    return code();
                }
                catch (COMException e)
                {
                    if (e.HResult != -2147417846)
                    {
                        throw;
                    }
                    Thread.Sleep(100);
                }
            }
        }


        public static string GetDebugArgument()
        {
            // Without an attached debugger the result is an empty string.
            if (!Debugger.IsAttached)
            {
                return "";
            }

            // True only if the DTE of this version (14 gives the moniker VisualStudio.DTE.14.0)
            // lists this process's id among its debugged processes; any exception, such as no such
            // object running, yields false.
            Func<int, bool> testVS = (version) =>
            {
                try
                {
                    dynamic dte = Marshal.GetActiveObject(string.Format("VisualStudio.DTE.{0:#}.0", version));
                    if (dte == null)
                    {
                        return false;
                    }

                    var dbg = ExecAndAvoidComExceptions(() => dte.Debugger);
                    if (dbg == null)
                    {
                        return false;
                    }

                    var dbgProcesses = ExecAndAvoidComExceptions(() => dbg.DebuggedProcesses);
                    if (dbgProcesses == null)
                    {
                        return false;
                    }

                    using (var renderingProcess = Process.GetCurrentProcess())
                    {
                        var pid = renderingProcess.Id;
                        return ExecAndAvoidComExceptions(
                            () =>
                            {
                                // The enumeration sits inside the retry wrapper, so a retried
                                // failure restarts the scan from the first process.
                                foreach (var p in dbgProcesses)
                                {
                                    if (p.ProcessID == pid)
                                    {
                                        return true;
                                    }
                                }
                                return false;
                            });
                    }
                }
                catch
                {
                    return false;
                }
            };

            // Three rounds over versions 12 then 14 with 500 ms pauses; the first match returns,
            // e.g. --debuggerVS=14.
            for (int i = 0; i < 3; i++)
            {
                foreach (var v in new int[] { 12, 14 })
                {
                    if (testVS(v))
                    {
                        return string.Format("--debuggerVS={0:#}", v);
                    }
                }
                if (i < 3)
                {
                    Thread.Sleep(500);
                }
            }

            // A debugger is attached, but neither checked version claims this process.
            return "--debug";
        }

        /// <summary>
        /// Falls back to Debugger.Launch when the DTE, its debugger or its process list is null or
        /// any of these lookups throws; if no listed process matches, nothing happens.
        /// </summary>
        public static void AttachToVS(int version)
        {
            try
            {
                dynamic dte = Marshal.GetActiveObject(string.Format("VisualStudio.DTE.{0:#}.0", version));
                if (dte == null)
                {
                    Debugger.Launch();
                    return;
                }
                var dbg = dte.Debugger;
                if (dbg == null)
                {
                    Debugger.Launch();
                    return;
                }
                var dbgProcesses = dbg.LocalProcesses;
                if (dbgProcesses == null)
                {
                    Debugger.Launch();
                    return;
                }
                var pid = Process.GetCurrentProcess().Id;
                foreach (var p in dbgProcesses)
                {
                    // A failure on one entry only moves on to the next entry.
                    try
                    {
                        if (p.ProcessID != pid)
                        {
                            continue;
                        }
                        p.Attach();
                        break;
                    }
                    catch
                    {
                        continue;
                    }
                }
            }
            catch
            {
                Debugger.Launch();
            }
        }
    }
}
