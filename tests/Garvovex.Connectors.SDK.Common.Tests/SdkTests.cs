using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using ConnectorHost;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Exceptions;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using GarvovexView.Qvx.QvxLibrary;
using Unity;
using Xunit;

namespace Garvovex.Connectors.SDK.Common.Tests
{
    public class SdkTests
    {
        /// <summary>
        /// Echoes user id, connection string and parameters so the reply shows what the handler
        /// passed in. No parameters throws with a Title set.
        /// </summary>
        private class EchoCommand : IConnectorCommand
        {
            public DataContractResponse Execute(ICommandContext commandContext, ICommandRequestParameters requestParameters)
            {
                if (requestParameters.UserParameters.Length == 0) throw new UserNotificationException("No parameters") { Title = "Title" };
                return new ValueResponse(commandContext.UserId + ":" + requestParameters.ConnectionStringJson + ":" + string.Join(",", requestParameters.UserParameters));
            }
        }

        private class Handler : JsonRequestHandlerBase
        {
            public Handler(IUnityContainer container) : base(container) { }

            protected override void RegisterCommands(IUnityContainer container)
            {
                // Names match case-sensitively: "echo" is registered, so "Echo" below is unknown.
                RegisterCommand("echo", new EchoCommand(), new CommandParametersFactoryBase());
            }
        }

        [Fact]
        public void JsonRequestsDispatchByMethodAndFailuresBecomeReplies()
        {
            var handler = new Handler(new UnityContainer());
            var context = new CommandContext("u1", null);
            // Property order in the reply is part of the expected string.
            Assert.Equal("{\"qResult\":\"u1:a=1:x,y\",\"success\":true}", handler.HandleRequest(context, "{\"method\":\"echo\",\"connectionString\":\"a=1\",\"params\":[\"x\",\"y\"]}"));
            // A UserNotificationException becomes a failed reply with its message and Title
            // instead of escaping HandleRequest.
            Assert.Equal("{\"success\":false,\"errorMessage\":\"No parameters\",\"errorTitle\":\"Title\"}", handler.HandleRequest(context, "{\"method\":\"echo\"}"));
            Assert.Contains("Unknown method: Echo", handler.HandleRequest(context, "{\"method\":\"Echo\"}"));
            // Input that is not JSON also yields a failed reply rather than an exception.
            Assert.Contains("\"success\":false", handler.HandleRequest(context, "not json"));
        }

        [Fact]
        public void ConnectionStringsParseWithBracesAndFillDeclaredProperties()
        {
            // Keys are trimmed but values keep their spaces. A braced value may hold ';', and "}}"
            // inside it stands for one '}'. The empty pair and "novalue" without '=' are dropped.
            var map = QvxConnection.ParseConnectionString(" host = h ;pwd={a;b}}c};;novalue;port=1");
            Assert.Equal(new Dictionary<string, string> { { "host", " h " }, { "pwd", "a;b}c" }, { "port", "1" } }, map);
            // A caller's own addParameter (025's decodes each pair itself) gets each value as written, decoded once.
            Assert.Equal("{{a}}}", QvxConnection.ParseConnectionString("pwd={{a}}};x=1", (d, n, v) => d[n] = v)["pwd"]);
            // Default decoding strips the outer braces and turns "}}" into '}', so "{{a}}}"
            // becomes "{a}".
            Assert.Equal("{a}", QvxConnection.ParseConnectionString("pwd={{a}}}")["pwd"]);

            var metadata = new ConnectorMetadata();
            metadata.ConnectionProperties.Add(new Property("host", "Host") { Value = "" });
            metadata.ConnectionProperties.Add(new Property("ssl", "SSL") { Value = "false" });
            var factory = new DefaultConnectionPropertiesFactory(new ConnectorMetadataService(metadata));
            // Declared properties come first in declaration order, and ssl takes its metadata
            // default. The undeclared user is kept, with the third argument's "cred" replacing the
            // "me" from the connection string.
            var fromPairs = factory.CreateFromConnectionString("host=h1;user=me", "u", "user=cred");
            Assert.Equal("host=h1;ssl=false;user=cred;", fromPairs.ToSourceConnectionString());
            // In the JSON form, a value containing ';' is written back in braces.
            var fromJson = factory.CreateFromConnectionString("{\"connectionProperties\":[{\"name\":\"host\",\"value\":\"h;2\"}]}");
            Assert.Equal("host={h;2};ssl=false;", fromJson.ToSourceConnectionString());
            // The filled-in host must not be written back into the shared metadata, or it would
            // carry over into the next connection.
            Assert.Equal(string.Empty, metadata.ConnectionProperties[0].Value);
        }

        [Fact]
        public void QvxTableWritesEachFieldTypeAndNulls()
        {
            // "u" is 2 bytes wide, so 65535 is the largest value it holds. "n" never carries a
            // null.
            var header = new QvxTableHeader
            {
                TableName = "T",
                Fields = new[]
                {
                    new QvxFieldHeader("i", QvxFieldType.QVX_SIGNED_INTEGER),
                    new QvxFieldHeader("u", QvxFieldType.QVX_UNSIGNED_INTEGER) { ByteWidth = 2 },
                    new QvxFieldHeader("r", QvxFieldType.QVX_IEEE_REAL),
                    new QvxFieldHeader("t", QvxFieldType.QVX_TEXT),
                    new QvxFieldHeader("z", QvxFieldType.QVX_TEXT) { Extent = QvxFieldExtent.QVX_NULL_TERMINATED },
                    new QvxFieldHeader("b", QvxFieldType.QVX_BLOB),
                    new QvxFieldHeader("d", QvxFieldType.QVX_QV_DUAL),
                    new QvxFieldHeader("n", QvxFieldType.QVX_SIGNED_INTEGER, QvxNullRepresentation.QVX_NULL_NEVER) { ByteWidth = 4 },
                },
            };
            var stream = new MemoryStream();
            using (var writer = new QvxTableWriter(stream, header))
            {
                writer.WriteRow(new object[] { -5, 65535, 1.5, "äb", "zz", new byte[] { 1, 2 }, "text", -7 });
                // null and DBNull.Value both count as null. Fields that can be null read back
                // null, while "n" reads back 0.
                writer.WriteRow(new object[] { null, DBNull.Value, null, null, null, null, null, null });
                // Other CLR types are converted to the field type: integers read back as long, 3
                // in a real field as 3.0, numbers in text fields as strings, and "x" in a blob
                // field as its bytes.
                writer.WriteRow(new object[] { 1L, 2, 3, 4, 5, "x", 2.5, 9 });
                writer.WriteRow(new object[] { 0, 0, 0, "", "", "", 7, 0 });
            }
            var bytes = stream.ToArray();
            // Disposing the writer leaves EndOfTable as the last byte.
            Assert.Equal(QvxTableWriter.EndOfTable, bytes[bytes.Length - 1]);
            stream.Position = 0;
            // The writer left the position at the end.
            var read = QvxTableReader.Read(stream, out var rows);
            Assert.Equal("T", read.TableName);
            Assert.Equal(new object[] { -5L, 65535L, 1.5, "äb", "zz", new byte[] { 1, 2 }, "text", -7L }, rows[0]);
            Assert.Equal(new object[] { null, null, null, null, null, null, null, 0L }, rows[1]);
            Assert.Equal(new object[] { 1L, 2L, 3.0, "4", "5", new byte[] { (byte)'x' }, 2.5, 9L }, rows[2]);
            Assert.Equal(7, rows[3][6]);
            // The end marker is not read as a row.
            Assert.Equal(4, rows.Count);
        }

        /// <summary>A source whose one query reads a row with a date and a binary value.</summary>
        private class DateAndBytesSource : ISourceConnectionFactory, ISourceConnection, IQueryParserService, IConnectorSourceDataReaderFactory, IConnectorSourceDataReader
        {
            /// <summary>
            /// One object plays every source role, so each factory method returns itself.
            /// </summary>
            public ISourceConnection Create(IConnectionProperties connectionProperties) { ConnectionProperties = connectionProperties; return this; }
            public SourceQueryDescriptor Parse(ISourceConnection sourceConnection, string query, EngineCallContext engineCallContext, GetTableMetadataParameters tableMetadataParameters) =>
                SourceQueryDescriptor.CreateSingleTableDescriptor(query, "T", new[] { new FieldInfo("d", "T", "date"), new FieldInfo("b", "T", "bytea"), new FieldInfo("t", "T", "timestamp") });
            public IConnectorSourceDataReader Create(ISourceConnection sourceConnection, SourceQueryDescriptor sourceQueryDescriptor, IEnumerable<Property> selectProperties = null) => this;
            public SourceQueryDescriptor GetDefaultQueryDescriptor(ICommandContext commandContext, TableInfo tableInfo, SourceInfoMetadata sourceInfoMetadata, GetFieldMetadataParameters parameters) => null;
            public void Read(BlockingCollection<object[]> sourceDataRows, EngineCallContext engineCallContext, GetDataOptions getDataOptions)
            {
                sourceDataRows.Add(new object[] { new DateTime(2021, 6, 30), new byte[] { 0x0A, 0xFF }, new DateTime(2024, 5, 10, 15, 30, 0) });
                // Without CompleteAdding, the consumer of the collection would keep waiting for
                // more rows.
                sourceDataRows.CompleteAdding();
            }
            public IConnectionProperties ConnectionProperties { get; private set; }
            public ISourceConnection SourceConnection => this;
            public object NativeConnection => null;
            public bool IsConnected => true;
            public Exception ReadException => null;
            public bool TestConnect(EngineCallContext engineCallContext, out string message, out string detailMessage, string connectionName = null, string connectionId = null) { message = detailMessage = null; return true; }
            public void Connect(EngineCallContext engineCallContext) { }
            public void Close() { }
            public void Dispose() { }
            public void CancelAsync() { }
            public PreviewDataResult PreviewData(int rowCount, EngineCallContext engineCallContext) => null;
        }

        [Fact]
        public void LoadWritesDatesInTheirMappedFormatAndBytesAsText()
        {
            var metadata = new ConnectorMetadata();
            // "date" maps to a dual field with this format, so the value reaches the table as
            // formatted text.
            metadata.TypeMappings.Add(new TypeMappingInfo(new SourceTypeMetadata("date", 0, null, null),
                new QvxTargetTypeMetadata(QvxFieldType.QVX_QV_DUAL, FieldAttrType.DATE, QvxNullRepresentation.QVX_NULL_FLAG_SUPPRESS_DATA, 0) { FieldFormat = "YYYY-MM-DD" }));
            // "timestamp" maps to an unsigned integer with no format, so it arrives as a whole
            // number and the time of day is not kept.
            metadata.TypeMappings.Add(new TypeMappingInfo(new SourceTypeMetadata("timestamp", 0, null, null),
                new QvxTargetTypeMetadata(QvxFieldType.QVX_UNSIGNED_INTEGER, FieldAttrType.DATE, QvxNullRepresentation.QVX_NULL_FLAG_SUPPRESS_DATA, 0)));
            var metadataService = new ConnectorMetadataService(metadata);
            var source = new DateAndBytesSource();
            var server = new Server(null, null, new DefaultConnectionPropertiesFactory(metadataService), source, source, source, metadataService);
            server.HandleRequest(new QvxRequest { Command = QvxCommand.QvxConnect, Parameters = new[] { "" } });
            // A GUID in the pipe name keeps concurrent runs from colliding.
            var name = "sdkload_" + Guid.NewGuid().ToString("N");
            using (var pipe = new NamedPipeServerStream(name, PipeDirection.In, 1))
            {
                Assert.Equal(QvxResult.QvxOK, server.HandleRequest(new QvxRequest { Command = QvxCommand.QvxExecute, Parameters = new[] { "SELECT d, b, t FROM T", @"\\.\pipe\" + name } }).Result);
                // Execute replies first, and the table is then read from the pipe named in its
                // second parameter.
                pipe.WaitForConnection();
                var header = QvxTableReader.Read(pipe, out var rows);
                Assert.Equal(FieldAttrType.DATE, header.Fields[0].FieldFormat.Type);
                // Bytes are written as hyphen-separated hex text.
                Assert.Equal(new object[] { "2021-06-30", "0A-FF", 45422L }, rows[0]);
            }
            // After a successful load, QvxGetExecuteError reports QvxOK.
            Assert.Equal(QvxResult.QvxOK, server.HandleRequest(new QvxRequest { Command = QvxCommand.QvxGetExecuteError }).Result);
        }

        [Fact]
        public void CommandPipeRoundTripAnswersUntilTerminate()
        {
            var name = "sdktest_" + Guid.NewGuid().ToString("N");
            var seen = new List<string>();
            // QvxPleaseSendReplyException becomes a reply with its own result and message. Any
            // other exception becomes QVX_UNKNOWN_ERROR, and the loop keeps serving.
            var qvxServer = new QvxServer(request =>
            {
                seen.Add(request.Command + ":" + string.Join(",", request.Parameters) + ":" + request.UserId);
                if (request.Command == QvxCommand.QvxExecute) throw new QvxPleaseSendReplyException(QvxResult.QVX_TABLE_NOT_FOUND, "no table");
                if (request.Command == QvxCommand.QvxDisconnect) throw new InvalidOperationException("boom");
                return new QvxReply(QvxResult.QvxOK, new[] { "done" }, null);
            });
            using (var pipe = new NamedPipeServerStream(name, PipeDirection.InOut, 1))
            {
                // Run blocks until Terminate, so it gets its own thread.
                var thread = new Thread(() => qvxServer.Run(@"\\.\pipe\" + name));
                thread.Start();
                var wait = pipe.BeginWaitForConnection(null, null);
                // The timeout turns a server that never connects into a failure instead of a hang.
                Assert.True(wait.AsyncWaitHandle.WaitOne(30000), "the server did not connect");
                pipe.EndWaitForConnection(wait);
                Func<QvxCommand, string[], QvxReply> send = (command, parameters) =>
                {
                    QvxPipe.WriteMessage(pipe, new QvxRequest { Command = command, Parameters = parameters, UserId = "me" }.ToXmlString());
                    return QvxReply.CreateQvxReplyFromXmlString(QvxPipe.ReadMessage(pipe));
                };
                // "<1>" checks that markup characters survive the XML round trip.
                var ok = send(QvxCommand.QvxConnect, new[] { "a=<1>;b=2" });
                Assert.Equal(QvxResult.QvxOK, ok.Result);
                Assert.Equal(new[] { "done" }, ok.OutputValues);
                var notFound = send(QvxCommand.QvxExecute, new[] { "q", "p" });
                Assert.Equal(QvxResult.QVX_TABLE_NOT_FOUND, notFound.Result);
                Assert.Equal("no table", notFound.ErrorMessage);
                Assert.Equal(QvxResult.QVX_UNKNOWN_ERROR, send(QvxCommand.QvxDisconnect, new string[0]).Result);
                Assert.Equal(QvxResult.QvxOK, send(QvxCommand.QvxTerminate, new string[0]).Result);
                Assert.True(thread.Join(10000));
            }
            Assert.Equal("QvxConnect:a=<1>;b=2:me", seen[0]);
            // All four requests reach the handler, including the ones that threw and Terminate,
            // and each carries the sender's UserId.
            Assert.Equal(4, seen.Count);
        }
    }
}
