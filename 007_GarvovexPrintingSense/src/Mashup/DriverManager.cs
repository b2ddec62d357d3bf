/*
 * Launches and supervises one external web renderer executable. StartRenderProcess works out the
 * executable path, kills any running processes started from that same file, then starts a hidden
 * new process and stores it. WebrenderProcessIsAliveAndRunning reports whether that stored process
 * is still running. ShutDownWebRenderProcess asks the renderer over gRPC to shut down, polls for
 * it to exit, and kills it if it does not. All three methods take the same lock, so starting,
 * checking and shutting down never interleave.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using SelneTro.Logging;

namespace Garvovex.Printing.Sense.Mashup
{
    public sealed class DriverManager
    {
        private readonly IQSLog _logger;
        /// <summary>
        /// Held for the whole of each public method, including the gRPC call, the polling and the
        /// waits during shutdown, so other callers block meanwhile.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Null until the first successful start; afterwards it keeps referring to the last started
        /// process even after that process exits, and HasExited tells the two cases apart.
        /// </summary>
        private Process _webrenderProcess;
        private readonly WebRendererSettings _webRendererSettings;

        public DriverManager(WebRendererSettings webRendererSettings, IQSLogManager qsLogManager)
        {
            _webRendererSettings = webRendererSettings;
            _logger = qsLogManager.GetLogger(Facility.ReportingService, GetType());
        }

        public bool StartRenderProcess()
        {
            lock (_lock)
            {
                // A live process is reused, so repeated calls are idempotent; an exited one falls
                // through and is replaced.
                if (_webrenderProcess != null && !_webrenderProcess.HasExited)
                {
                    return true;
                }

                var exePath = _webRendererSettings.ExePath;
                // A relative ExePath is resolved against the folder of the assembly containing
                // MashupGrpcServer, so it does not depend on the current working directory.
                if (!Path.IsPathRooted(_webRendererSettings.ExePath))
                {
                    var dir = Path.GetDirectoryName(typeof(MashupGrpcServer).Assembly.Location);
                    if (dir == null) throw new InvalidOperationException();
                    exePath = Path.Combine(dir, _webRendererSettings.ExePath);
                }

                if (!File.Exists(exePath))
                {
                    throw new FileNotFoundException("could not find path " + exePath);
                }

                var args = _webRendererSettings.ExeArgs;

                var fileInfo = new FileInfo(exePath);
                if (!fileInfo.Exists)
                {
                    _logger.Error("The web renderer executable could not be found at " + exePath);
                    throw new InvalidProgramException("The webrender process could not be started");
                }


                // GetProcessesByName matches on the base name only, so the filter below narrows
                // the list to processes running this exact file.
                var procByName = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(exePath));

                // Reading MainModule can throw for processes that cannot be inspected or have just
                // exited, and those count as non-matching. The path comparison ignores case, and
                // the query only runs when ToArray is called.
                var procesToKill = procByName.Where(proc =>
                {
                    try
                    {
                        return proc.MainModule != null && string.Compare(proc.MainModule.FileName,
                            exePath,
                            StringComparison.InvariantCultureIgnoreCase) == 0;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                });
                foreach (var proc in procesToKill.ToArray())
                {
                    try
                    {
                        // Refresh discards cached process state so HasExited reflects the current
                        // status before deciding to kill.
                        proc.Refresh();
                        if (!proc.HasExited) proc.Kill();
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(string.Format("error killing process with path: {0} and id {1}: {2}", exePath, proc.Id, ex.Message));
                    }

                    // Each stale process gets up to 10 seconds to exit; it is disposed only when
                    // it did, and a timeout is only logged.
                    if (!proc.WaitForExit(10000))
                    {
                        _logger.Error(
                            string.Format(
                                "timed out shutting down existing web renderer processes with path: {0} and id {1}",
                                exePath, proc.Id));
                    }
                    else
                    {
                        proc.Dispose();
                    }
                }


                // The working directory is the executable's own folder, falling back to "." when
                // DirectoryName is null.
                var startInfo = new ProcessStartInfo(exePath, args)
                {
                    Arguments = args,
                    WorkingDirectory = fileInfo.DirectoryName ?? ".",
                    UseShellExecute = true,
                    FileName = exePath,
                    WindowStyle = ProcessWindowStyle.Hidden
                };
                // The Process object is stored only after Start succeeds, so if Start throws, later
                // calls still see the previous one.
                var process = new Process { EnableRaisingEvents = true, StartInfo = startInfo};
                _logger.Info("Starting web renderer executable " + startInfo.FileName + " at " +
                             startInfo.WorkingDirectory + ", with arguments " + startInfo.Arguments);

                var started = process.Start();
                if (started)
                {
                    _webrenderProcess = process;
                    _logger.Info("Successfully started web renderer");
                }
                // When Start returns false, nothing is stored and the caller gets false.
                return started;

            }
        }

        public bool WebrenderProcessIsAliveAndRunning()
        {
            lock (_lock)
            {
                // Only a process whose Start succeeded is stored, so HasExited can be read here.
                return _webrenderProcess != null && _webrenderProcess.HasExited == false;
            }
        }


        /// <summary>
        /// The gRPC Shutdown call runs first. An exception from it propagates and skips the local
        /// wait and kill.
        /// </summary>
        public void ShutDownWebRenderProcess(ReportingWebRenderer.ScreenShooter.ScreenShooterClient client,
            int secondsTimeout = 15)
        {
            lock (_lock)
            {
                _logger.Info("Shutting down GRPC server");
                var reply = client.Shutdown(new ReportingWebRenderer.ShutdownRequest()
                {
                    TimeoutSec = secondsTimeout,
                    WaitForPendingRequests = false
                });

                // A failed reply is only logged, and the local wait and forced kill below still
                // run.
                if (reply.OperationResult != ReportingWebRenderer.OperationResult.SuccessResult)
                {
                    _logger.Error($"Error shutting down GRPC server: {reply.OperationResult}");
                }
                else
                {
                    _logger.Info("GRPC server shut down");
                }

                // note that the grpc shutdown has started a sequence that will let the GRPC server shut down eventually.

                var TIMEOUT_MILLISEC = 1000;
                _logger.Info($"waiting for the GRPC server process to exit up to {TIMEOUT_MILLISEC} msec");
                var CHECK_INTERVAL_MILLISEC = 100;
                var exited = false;
                var stopWatch = new Stopwatch();
                stopWatch.Start();
                // Polls every 100 ms for up to 1 second, and a null field counts as exited. For
                // example, a process that exits after 250 ms fails the checks near 0, 100 and 200
                // ms and passes the one near 300 ms.
                while (stopWatch.ElapsedMilliseconds < TIMEOUT_MILLISEC)
                {
                    exited = _webrenderProcess == null || _webrenderProcess.HasExited;

                    if (exited)
                    {
                        _logger.Info($"GRPC server process exited gently after {stopWatch.ElapsedMilliseconds} msec");
                        break;
                    }
                    Thread.Sleep(CHECK_INTERVAL_MILLISEC);
                }


                // Kill is tried only if the process is still running after polling. The following
                // wait converts secondsTimeout to milliseconds, so the default 15 becomes 15000.
                // Errors are logged, not rethrown.
                if (exited == false && _webrenderProcess != null && _webrenderProcess.HasExited == false)
                {
                    try
                    {
                        _logger.Error($"forcibly stopping the GRPC server process, it did not shutdown within {TIMEOUT_MILLISEC} msec");
                        _webrenderProcess.Kill();
                        _webrenderProcess.WaitForExit((int)TimeSpan.FromSeconds(secondsTimeout).TotalMilliseconds);
                    }
                    catch (Exception ex3)
                    {
                        _logger.Error("Error Stopping the WebRenderer Process", ex3);
                    }
                }
            }
        }
    }
}
