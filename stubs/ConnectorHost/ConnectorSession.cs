// Part of the connector host stand-in: does the engine's part of one connector connection.
// It creates the command pipe, starts the connector program with the pipe name (as the engine
// does), sends QvxRequests and reads QvxReplies; a load gets its own data pipe and its QVX table.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using GarvovexView.Qvx.QvxLibrary;

namespace ConnectorHost
{
    public class ConnectorSession : IDisposable
    {
        private readonly NamedPipeServerStream pipe;
        private readonly Process process;

        /// <summary>arguments: name=value arguments the program gets after its pipe name (e.g. emptyconfiguration=true).</summary>
        public ConnectorSession(string connectorExe, string userId = "host-user", params string[] arguments)
        {
            UserId = userId;
            PipeName = "qvx_" + Guid.NewGuid().ToString("N");
            pipe = new NamedPipeServerStream(PipeName, PipeDirection.InOut, 1);
            bool mono = Type.GetType("Mono.Runtime") != null;
            var info = new ProcessStartInfo(mono ? "mono" : connectorExe, (mono ? "\"" + connectorExe + "\" " : string.Empty) + PipeName + " " + PipeName + string.Concat(arguments.Select(a => " \"" + a + "\"")))
            {
                UseShellExecute = false,
            };
            process = Process.Start(info);
            var wait = pipe.BeginWaitForConnection(null, null);
            if (!wait.AsyncWaitHandle.WaitOne(60000)) throw new TimeoutException("The connector did not connect to " + PipeName);
            pipe.EndWaitForConnection(wait);
        }

        public string PipeName { get; private set; }
        public string UserId { get; private set; }
        public Process Process { get { return process; } }

        public QvxReply Send(QvxCommand command, params string[] parameters)
        {
            var request = new QvxRequest { Command = command, Parameters = parameters, AppId = "host-app", UserId = UserId, Options = new QvxConnectOptions { Provider = "ConnectorHost", ConnectTimeoutSec = "-1", ReadOnly = true } };
            QvxPipe.WriteMessage(pipe, request.ToXmlString());
            var reply = QvxPipe.ReadMessage(pipe);
            if (reply == null) throw new IOException("The connector closed the command pipe.");
            return QvxReply.CreateQvxReplyFromXmlString(reply);
        }

        /// <summary>Execute with a new data pipe; on an OK reply the table is read from it, then GetExecuteError asked.</summary>
        public QvxReply Load(string query, out QvxTableHeader header, out List<object[]> rows, out QvxReply executeError)
        {
            QvxTableHeader readHeader = null;
            List<object[]> readRows = null;
            var reply = Execute(query, dataPipe => readHeader = QvxTableReader.Read(dataPipe, out readRows), out executeError);
            header = readHeader;
            rows = readRows;
            return reply;
        }

        /// <summary>A file load: the data pipe carries the file itself, which the engine reads as the file it is.</summary>
        public QvxReply LoadFile(string statement, out byte[] file, out QvxReply executeError)
        {
            byte[] read = null;
            var reply = Execute(statement, dataPipe =>
            {
                var bytes = new MemoryStream();
                dataPipe.CopyTo(bytes);
                read = bytes.ToArray();
            }, out executeError);
            file = read;
            return reply;
        }

        private QvxReply Execute(string query, Action<Stream> read, out QvxReply executeError)
        {
            var dataPipeName = "qvxdata_" + Guid.NewGuid().ToString("N");
            executeError = null;
            using (var dataPipe = new NamedPipeServerStream(dataPipeName, PipeDirection.In, 1))
            {
                var reply = Send(QvxCommand.QvxExecute, query, "\\\\.\\pipe\\" + dataPipeName);
                if (reply.Result != QvxResult.QvxOK) return reply;
                var dataWait = dataPipe.BeginWaitForConnection(null, null);
                if (!dataWait.AsyncWaitHandle.WaitOne(60000)) throw new TimeoutException("The connector did not open the data pipe " + dataPipeName);
                dataPipe.EndWaitForConnection(dataWait);
                read(dataPipe);
                executeError = Send(QvxCommand.QvxGetExecuteError);
                return reply;
            }
        }

        public void Dispose()
        {
            try
            {
                if (pipe.IsConnected) Send(QvxCommand.QvxTerminate);
            }
            catch (IOException)
            {
            }
            pipe.Dispose();
            if (!process.WaitForExit(10000)) process.Kill();
        }
    }
}
