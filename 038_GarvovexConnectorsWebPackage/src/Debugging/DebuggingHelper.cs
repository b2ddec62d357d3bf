/*
 * Pauses the process so a debugger can be attached, but only when DebugOn is set.
 * WaitForDebuggerAttach polls once a second for up to MAX_WAIT_S seconds. It first prints the
 * process id and the calling member, then a dot each second, and finally reports whether a
 * debugger attached or how long it waited.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Garvovex.Connectors.WebPackage.Debugging
{
    public static class DebuggingHelper
    {
        public static bool DebugOn { get; set; } = false;

        private static int MAX_WAIT_S = 60; // One minute.

        public static void WaitForDebuggerAttach([CallerMemberName] string caller = null)
        {
            if (DebugOn)
            {
                int i = 0;
                for (; !Debugger.IsAttached && i < MAX_WAIT_S; ++i)
                {
                    if (i == 0)
                        Console.Write($"Waiting for debugger to attach (pid='{Process.GetCurrentProcess().Id}', caller='{caller}')");
                    else
                        Console.Write(".");
                    Thread.Sleep(1000);
                }
                if (Debugger.IsAttached)
                    Console.WriteLine("(attached)");
                else
                    Console.WriteLine($"(gave up waiting after {i}s)");
            }
        }
    }
}
