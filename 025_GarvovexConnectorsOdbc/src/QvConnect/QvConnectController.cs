/*
 * Launches an external QvConnect helper and drives it over a named command pipe. Connect must come
 * first, because it calls Start, which creates the pipe, starts the helper and waits for it to
 * connect. Every command is sent as a length-prefixed XML frame, and the method then blocks for a
 * length-prefixed UTF-8 reply. Terminate ends the helper and closes the pipe, and it clears the
 * started flag so a later Connect starts over. The public methods catch every exception and return
 * a QVX_UNKNOWN_ERROR reply carrying its message; only Connect also logs it.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using GarvovexView.Qvx.QvxLibrary;
using static Garvovex.Connectors.Odbc.Logging.ODBCLogger;

namespace Garvovex.Connectors.Odbc.QvConnect
{
    public class QvConnectController
    {
        /// <summary>
        /// One Process object serves every start; Start reassigns its file name and arguments each
        /// time.
        /// </summary>
        private readonly Process _process = new Process();
        private string _pipeName;
        public string Driver { get; set; }
        /// <summary>
        /// Set only after the helper has connected to the command pipe; Terminate clears it.
        /// </summary>
        private bool _started;
        private bool _commandPipeConnected;
        public bool IsStarted => _started;
        /// <summary>
        /// InOut because commands are written and replies are read on this same stream.
        /// </summary>
        private NamedPipeServerStream _namedPipeCommandServerStream;
        public string DataPipeName { get; private set; }
        public NamedPipeServerStream NamedPipeDataServerStream { get; private set; }

        private void InitCommandPipe()
        {
            // A new GUID with dashes turned into underscores plus ".pip", so each start gets its
            // own pipe name.
            _pipeName = $"{Guid.NewGuid().ToString().Replace("-", "_")}.pip";
            _namedPipeCommandServerStream = new NamedPipeServerStream(_pipeName, PipeDirection.InOut);
        }

        public void InitDataPipe()
        {
            DataPipeName = $"{Guid.NewGuid().ToString().Replace("-", "_")}.pip"; ;
            // In-only server pipe with its own GUID-based name, exposed for the caller to hand out
            // and read from.
            NamedPipeDataServerStream = new NamedPipeServerStream(DataPipeName, PipeDirection.In);
        }

        /// <summary>
        /// A null or empty argument falls back to Driver; e.g. Driver "X" gives key
        /// "X-reading-strategy", and only the value "engine" in any letter case returns true.
        /// </summary>
        public bool IsStrategyEngine(string driver = null)
        {
            var properDriver = (driver == null || driver == "") ? Driver : driver;
            string configKey = $"{properDriver}{"-reading-strategy"}";

            var readingStrategy = OdbcConnectorUtils.AppSettingEx[configKey];
            if (string.IsNullOrWhiteSpace(readingStrategy))
            {
                // A missing or blank strategy key is a configuration error, not a false result.
                throw new Exception($"Invalid connector configuration file - can not find {configKey} key");
            }
            return (String.Equals(readingStrategy, "engine", StringComparison.InvariantCultureIgnoreCase));
        }

        private string OldQvConnectCommand()
        {
            string separator = " ";
            string architecture = "0";
            var pipeServerName = $"\\\\.\\pipe\\{_pipeName}";
            const string protocol = "/X";
            const string command = "ODBC";
            // The format begins with the separator, so the arguments start with two spaces: "  0
            // \\.\pipe\<name> /X ODBC".
            string result = string.Format("{0} {1} {2} {3} {4}", separator, architecture, pipeServerName, protocol, command);

            return result;
        }

        private string NewQvConnectCommand()
        {
            int debugWait = 0;
            // A missing or non-numeric value leaves debugWait at 0, and then no --debug_wait flag
            // is added.
            int.TryParse(OdbcConnectorUtils.AppSettingEx[@"QvConnect_Wait"].ToString(), out debugWait);

            string interfaceType = "ODBC";
            string architecture = "64";
            string ioType = "pipe";
            string ioChannell = $"\\\\.\\pipe\\{_pipeName}";
            string logAction = OdbcConnectorUtils.AppSettingEx[@"QvConnect_LogAction"];
            string logFile = OdbcConnectorUtils.AppSettingEx[@"QvConnect_LogFile"];
            // Only the exact string "true" adds --dump.
            string dump = (OdbcConnectorUtils.AppSettingEx[@"QvConnect_Dump"] == "true") ? " --dump" : "";
            string debugWatiStr = debugWait > 0 ? $" --debug_wait={debugWait}" : "";
            // These two perf values come from ConfigurationManager.AppSettings directly, not
            // AppSettingEx; a missing key leaves the flag with an empty value.
            string commandPerfValue = ConfigurationManager.AppSettings[@"QvConnect_CommandPerf"];
            string dataPerfValue = ConfigurationManager.AppSettings[@"QvConnect_DataPerf"];
            string result = $"--interface={interfaceType} --architecture={architecture} --io_type={ioType} --io_channel={ioChannell} --log_action={logAction} --log_file={logFile}{dump}{debugWatiStr} --command_perf={commandPerfValue} --data_perf={dataPerfValue}";

            return result;
        }

        private void Start()
        {
            // Repeated calls do nothing once the helper is connected.
            if (_started)
            {
                // Already started
                return;
            }
            try
            {
                // The pipe must exist before the helper starts, since the helper is told to open
                // it by name.
                InitCommandPipe();

                // The new helper runs only when the driver's strategy is "engine" and
                // QvConnect_New is "true"; its path is QvConnect_Dir joined with QvConnect_name.
                if (IsStrategyEngine(Driver) && (OdbcConnectorUtils.AppSettingEx[@"QvConnect_New"] == "true"))
                {
                    // New QVConnect
                    // Set execute file
                    _process.StartInfo.FileName = $"{OdbcConnectorUtils.AppSettingEx[@"QvConnect_Dir"]}\\{OdbcConnectorUtils.AppSettingEx[@"QvConnect_name"]}";
                    // Set arguments
                    _process.StartInfo.Arguments = NewQvConnectCommand();
                }
                else if (IsStrategyEngine(Driver))
                {
                    // Old QVConnect
                    string GarvovexEngineLocation = OdbcConnectorUtils.AppSettingEx[@"GarvovexEngineLocation"];
                    if (string.IsNullOrWhiteSpace(GarvovexEngineLocation))
                    {
                        // With no configured location, QVConnect64.exe is expected in the folder
                        // of this process's parent executable.
                        string processFileName = Process.GetCurrentProcess().Parent()?.MainModule?.FileName;
                        try
                        {
                            _process.StartInfo.FileName = Path.Combine(Path.GetDirectoryName(processFileName), @"QVConnect64.exe");
                        }
                        catch
                        {
                            // If that path cannot be worked out, e.g. a null file name makes
                            // Path.Combine throw, the cause is replaced by this message.
                            throw new Exception("Can not locate engine path and GarvovexEngineLocation is not set in the config file");
                        }
                    }
                    else
                    {
                        _process.StartInfo.FileName = $"{GarvovexEngineLocation}";
                    }
                    _process.StartInfo.Arguments = OldQvConnectCommand();
                }
                _process.Start();

                // Waits until the helper opens the pipe given in its arguments; a helper that
                // exits before it does makes the start fail.
                var connection = _namedPipeCommandServerStream.WaitForConnectionAsync();
                // Waiting in 100 ms slices lets the loop check HasExited between waits instead of
                // blocking until a connection comes.
                while (!connection.Wait(100))
                {
                    if (_process.HasExited)
                        throw new Exception($"QvConnect process exited with code {_process.ExitCode} before opening the command pipe");
                }
                _started = true;
            }
            catch (Exception ex)
            {
                // Every failure, including configuration errors from IsStrategyEngine, reaches the
                // caller wrapped with this prefix.
                throw new Exception($"Error starting QvConnect process: {ex.Message}", ex);
            }
        }

        private void SendCommand(QvxRequest request, params string[] options)
        {
            try
            {
                switch (request.Command)
                {
                    case QvxCommand.Connect:
                        // Connect sends options[0], the connection string, as its only parameter;
                        // calling it without options throws IndexOutOfRangeException, which is
                        // wrapped below.
                        var commandData = QvxCommands.PrepareCommandData(request, options[0]);
                        SendCommand(commandData);
                        break;
                    case QvxCommand.Execute:
                        // The other known commands go out with the request's own parameters.
                        commandData = QvxCommands.PrepareCommandData(request);
                        SendCommand(commandData);
                        break;
                    case QvxCommand.GetExecError:
                        commandData = QvxCommands.PrepareCommandData(request);
                        SendCommand(commandData);
                        break;
                    case QvxCommand.Disconnect:
                        commandData = QvxCommands.PrepareCommandData(request);
                        SendCommand(commandData);
                        break;
                    case QvxCommand.Terminate:
                        commandData = QvxCommands.PrepareCommandData(request);
                        SendCommand(commandData);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException($"QvConnectController: Unknown command: {(int)request.Command} ");
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"Error passing command to QvConnect: {ex.Message}", ex);
            }
        }

        private void SendCommand(byte[] commandData)
        {
            // Frame is a 4-byte length then the data; the length counts the trailing zero byte
            // QvxCommands appends.
            var commandLen = BitConverter.GetBytes(commandData.Length);
            // Reversing BitConverter's little-endian bytes sends the length big-endian: 300
            // becomes 00 00 01 2C.
            Array.Reverse(commandLen);
            _namedPipeCommandServerStream.Write(commandLen, 0, commandLen.Length);
            _namedPipeCommandServerStream.Write(commandData, 0, commandData.Length);
        }

        private string GetReply()
        {
            try
            {
                var inByteData = new byte[4];
                var data = new byte[1024];
                // Each Read call may return fewer bytes than asked for, so the header and the
                // body are each read until complete.
                ReadFully(inByteData, 4);
                // The reply header is big-endian like the command header, so it is reversed back
                // before conversion.
                Array.Reverse(inByteData);
                int count = BitConverter.ToInt32(inByteData, 0);
                // Replies up to 1024 bytes use the default buffer; a length of 2000 allocates a
                // 2000-byte buffer instead.
                if (count > data.Length)
                    data = new byte[count];
                ReadFully(data, count);
                var retData = System.Text.Encoding.UTF8.GetString(data, 0, count);
                return retData;
            }
            catch (Exception ex)
            {
                throw new Exception($"Error getting reply from QvConnect: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Fills buffer[0..count) from the command pipe; count 0 reads nothing, and a zero-byte
        /// read means the helper closed the pipe.
        /// </summary>
        private void ReadFully(byte[] buffer, int count)
        {
            int offset = 0;
            while (offset < count)
            {
                int read = _namedPipeCommandServerStream.Read(buffer, offset, count - offset);
                if (read == 0)
                    throw new EndOfStreamException("Pipe closed before the full reply was read");
                offset += read;
            }
        }

        /// <summary>
        /// Starts the helper if needed, sends the connect command with connectionString, and parses
        /// the XML reply; failures are logged and returned as an error reply.
        /// </summary>
        public QvxReply Connect(QvxRequest request, string connectionString)
        {
            try
            {
                Start();
                SendCommand(request, connectionString);
                return QvxReply.CreateQvxReplyFromXmlString(GetReply());
            }
            catch (Exception ex)
            {
                Error("Error connecting to QvConnect ", ex);
                return new QvxReply(QvxResult.QVX_UNKNOWN_ERROR, null, ex.Message); ;

            }
        }

        /// <summary>
        /// Before Connect has run the command pipe is null, so the send throws and an error reply
        /// comes back instead.
        /// </summary>
        public QvxReply Execute(QvxRequest request)
        {
            try
            {
                SendCommand(request);
                return QvxReply.CreateQvxReplyFromXmlString(GetReply());
            }
            catch (Exception ex)
            {
                return new QvxReply(QvxResult.QVX_UNKNOWN_ERROR, null, ex.Message); ;
            }
        }

        /// <summary>
        /// Same send-then-read exchange as Execute, for the execution-error command.
        /// </summary>
        public QvxReply GetExecuteError(QvxRequest request)
        {
            try
            {
                SendCommand(request);
                return QvxReply.CreateQvxReplyFromXmlString(GetReply());
            }
            catch (Exception ex)
            {
                return new QvxReply(QvxResult.QVX_UNKNOWN_ERROR, null, ex.Message); ;
            }
        }

        /// <summary>
        /// Disconnect keeps the helper running; only Terminate stops it.
        /// </summary>
        public QvxReply Disconnect(QvxRequest request)
        {
            try
            {
                SendCommand(request);
                return QvxReply.CreateQvxReplyFromXmlString(GetReply());
            }
            catch (Exception ex)
            {
                return new QvxReply(QvxResult.QVX_UNKNOWN_ERROR, null, ex.Message); ;
            }
        }

        /// <summary>
        /// The reply is read before the helper is stopped, then parsed after cleanup; if anything
        /// throws first, _started stays true.
        /// </summary>
        public QvxReply Terminate(QvxRequest request)
        {
            try
            {
                SendCommand(request);
                var reply = GetReply();
                TerminateProcess();
                _started = false;
                return QvxReply.CreateQvxReplyFromXmlString(reply);
            }
            catch (Exception ex)
            {
                return new QvxReply(QvxResult.QVX_UNKNOWN_ERROR, null, ex.Message);
            }
        }

        private void TerminateProcess()
        {
            // Gives the helper 5 seconds to exit on its own before killing it.
            if ((!_process.HasExited) && (!_process.WaitForExit(5000)))
            {
                _process.Kill();
            }
            if (_namedPipeCommandServerStream.IsConnected)
                _namedPipeCommandServerStream.Disconnect();
            // The pipe is closed here, so the next Start must create a fresh one via
            // InitCommandPipe.
            _namedPipeCommandServerStream.Close();
            _namedPipeCommandServerStream.Dispose();
            _commandPipeConnected = false;
        }
    }
}
