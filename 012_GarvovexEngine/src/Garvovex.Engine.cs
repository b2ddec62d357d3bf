/*
 * Client-side proxy for an engine object of type InternalTest, plus a result class and a Windows
 * helper that reads the IPv4 TCP connection table. Each InternalTest operation is a blocking
 * method that waits on the task from its asynchronous overload. That overload fills in a null
 * AsyncHandle, the next one binds the default response parser, and the generic one builds a
 * Request naming the method and this object's Handle and sends it through the session. Replies are
 * parsed in protected virtual OnXxxAsync methods, so a subclass can change how a reply is read.
 * ManagedIpHelper sizes a native buffer, fills it and copies each row into a managed TcpRow.
 */
using Garvovex.Engine.Communication;
using Garvovex.Engine.Communication.IO;
using Garvovex.Engine.Communication.IpHelpers;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Garvovex.Engine
{
    /// <summary>
    /// Each instance is tied to one remote object by the handle given to its constructor, and every
    /// request it sends carries that handle.
    /// </summary>
    internal class InternalTest : QixClassBase, IInternalTest
    {
        /// <summary>
        /// Waits on the task from InitialisedAsync by passing it to AwaitResponse along with the
        /// method name and the session's cancellation token.
        /// </summary>
        public bool Initialised()
        {
            return Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<bool>(this.InitialisedAsync(), "Initialised", base.Session.CancellationToken);
        }

        public System.Threading.Tasks.Task<bool> InitialisedAsync()
        {
            // A null AsyncHandle is the default for callers that don't supply one.
            return this.InitialisedAsync((AsyncHandle)null);
        }

        public System.Threading.Tasks.Task<bool> InitialisedAsync(AsyncHandle asyncHandle)
        {
            // Binds OnInitialisedAsync as the parser, so overriding that method changes what every
            // non-generic overload returns.
            return this.InitialisedAsync<bool>(asyncHandle, new Func<Response, bool>(this.OnInitialisedAsync));
        }

        public System.Threading.Tasks.Task<T> InitialisedAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult)
        {
            // The request is built only here, from the method name, this object's Handle and no
            // arguments. onResult turns the Response into T, which lets a caller read other fields
            // than the default parser does.
            return base.Session.SendAsync<T>(new Garvovex.Engine.Communication.IO.Request(asyncHandle, this.Handle, "Initialised", (IEnumerable<string>)null), onResult);
        }

        protected virtual bool OnInitialisedAsync(Response response)
        {
            // The boolean reply is read from the qReturn field.
            return response.Result<bool>("qReturn");
        }

        /// <summary>
        /// Same four-step chain as Initialised; only the method name differs, and the reply is
        /// again the qReturn boolean.
        /// </summary>
        public bool TestMemoryManagement()
        {
            return Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<bool>(this.TestMemoryManagementAsync(), "TestMemoryManagement", base.Session.CancellationToken);
        }

        public System.Threading.Tasks.Task<bool> TestMemoryManagementAsync()
        {
            return this.TestMemoryManagementAsync((AsyncHandle)null);
        }

        public System.Threading.Tasks.Task<bool> TestMemoryManagementAsync(AsyncHandle asyncHandle)
        {
            return this.TestMemoryManagementAsync<bool>(asyncHandle, new Func<Response, bool>(this.OnTestMemoryManagementAsync));
        }

        public System.Threading.Tasks.Task<T> TestMemoryManagementAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult)
        {
            return base.Session.SendAsync<T>(new Garvovex.Engine.Communication.IO.Request(asyncHandle, this.Handle, "TestMemoryManagement", (IEnumerable<string>)null), onResult);
        }

        protected virtual bool OnTestMemoryManagementAsync(Response response)
        {
            return response.Result<bool>("qReturn");
        }

        /// <summary>
        /// Follows the Initialised pattern with the method name TestNextFileFormat.
        /// </summary>
        public bool TestNextFileFormat()
        {
            return Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<bool>(this.TestNextFileFormatAsync(), "TestNextFileFormat", base.Session.CancellationToken);
        }

        public System.Threading.Tasks.Task<bool> TestNextFileFormatAsync()
        {
            return this.TestNextFileFormatAsync((AsyncHandle)null);
        }

        public System.Threading.Tasks.Task<bool> TestNextFileFormatAsync(AsyncHandle asyncHandle)
        {
            return this.TestNextFileFormatAsync<bool>(asyncHandle, new Func<Response, bool>(this.OnTestNextFileFormatAsync));
        }

        public System.Threading.Tasks.Task<T> TestNextFileFormatAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult)
        {
            return base.Session.SendAsync<T>(new Garvovex.Engine.Communication.IO.Request(asyncHandle, this.Handle, "TestNextFileFormat", (IEnumerable<string>)null), onResult);
        }

        protected virtual bool OnTestNextFileFormatAsync(Response response)
        {
            return response.Result<bool>("qReturn");
        }

        /// <summary>
        /// Follows the Initialised pattern with the method name BombQRS and no arguments.
        /// </summary>
        public bool BombQRS()
        {
            return Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<bool>(this.BombQRSAsync(), "BombQRS", base.Session.CancellationToken);
        }

        public System.Threading.Tasks.Task<bool> BombQRSAsync()
        {
            return this.BombQRSAsync((AsyncHandle)null);
        }

        public System.Threading.Tasks.Task<bool> BombQRSAsync(AsyncHandle asyncHandle)
        {
            return this.BombQRSAsync<bool>(asyncHandle, new Func<Response, bool>(this.OnBombQRSAsync));
        }

        public System.Threading.Tasks.Task<T> BombQRSAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult)
        {
            return base.Session.SendAsync<T>(new Garvovex.Engine.Communication.IO.Request(asyncHandle, this.Handle, "BombQRS", (IEnumerable<string>)null), onResult);
        }

        protected virtual bool OnBombQRSAsync(Response response)
        {
            return response.Result<bool>("qReturn");
        }

        /// <summary>
        /// nThreads is passed unchanged through every overload and sent as the only element of the
        /// argument array.
        /// </summary>
        public bool BombQRSParallel([QixName("qNThreads")] int nThreads)
        {
            return Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<bool>(this.BombQRSParallelAsync(nThreads), "BombQRSParallel", base.Session.CancellationToken);
        }

        public Task<bool> BombQRSParallelAsync([QixName("qNThreads")] int nThreads)
        {
            return this.BombQRSParallelAsync((AsyncHandle)null, nThreads);
        }

        public System.Threading.Tasks.Task<bool> BombQRSParallelAsync(AsyncHandle asyncHandle, [QixName("qNThreads")] int nThreads)
        {
            return this.BombQRSParallelAsync<bool>(asyncHandle, new Func<Response, bool>(this.OnBombQRSParallelAsync), nThreads);
        }

        public System.Threading.Tasks.Task<T> BombQRSParallelAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult, [QixName("qNThreads")] int nThreads)
        {
            // Arguments are positional. The array holds only nThreads, so adding a parameter means
            // changing every overload and this array together.
            return base.Session.SendAsync<T>(new Garvovex.Engine.Communication.IO.Request(asyncHandle, this.Handle, "BombQRSParallel", (IEnumerable<string>)null, new object[] { nThreads }), onResult);
        }

        protected virtual bool OnBombQRSParallelAsync(Response response)
        {
            return response.Result<bool>("qReturn");
        }

        /// <summary>
        /// steps defaults to 0 on each overload, so a caller that omits it at any level still sends
        /// an explicit 0.
        /// </summary>
        public bool TestLogging([QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qSteps")] int steps = 0)
        {
            return Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<bool>(this.TestLoggingAsync(logger, verbosity, steps), "TestLogging", base.Session.CancellationToken);
        }

        public System.Threading.Tasks.Task<bool> TestLoggingAsync([QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qSteps")] int steps = 0)
        {
            return this.TestLoggingAsync((AsyncHandle)null, logger, verbosity, steps);
        }

        public System.Threading.Tasks.Task<bool> TestLoggingAsync(AsyncHandle asyncHandle, [QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qSteps")] int steps = 0)
        {
            return this.TestLoggingAsync<bool>(asyncHandle, new System.Func<Response, bool>(this.OnTestLoggingAsync), logger, verbosity, steps);
        }

        public System.Threading.Tasks.Task<T> TestLoggingAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult, [QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qSteps")] int steps = 0)
        {
            // The array order must stay logger, verbosity, steps. For example, TestLogging("x", 2)
            // sends ["x", 2, 0].
            return base.Session.SendAsync<T>(new Garvovex.Engine.Communication.IO.Request(asyncHandle, this.Handle, "TestLogging", (IEnumerable<string>)null, new object[] { logger, verbosity, steps }), onResult);
        }

        protected virtual bool OnTestLoggingAsync(Response response)
        {
            return response.Result<bool>("qReturn");
        }

        /// <summary>
        /// Sends logger, verbosity and message in that order and returns the qReturn boolean.
        /// </summary>
        public bool InjectLogMessage([QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qMessage")] string message)
        {
            return Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<bool>(this.InjectLogMessageAsync(logger, verbosity, message), "InjectLogMessage", base.Session.CancellationToken);
        }

        public System.Threading.Tasks.Task<bool> InjectLogMessageAsync([QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qMessage")] string message)
        {
            return this.InjectLogMessageAsync((AsyncHandle)null, logger, verbosity, message);
        }

        public System.Threading.Tasks.Task<bool> InjectLogMessageAsync(AsyncHandle asyncHandle, [QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qMessage")] string message)
        {
            return this.InjectLogMessageAsync<bool>(asyncHandle, new System.Func<Response, bool>(this.OnInjectLogMessageAsync), logger, verbosity, message);
        }

        public System.Threading.Tasks.Task<T> InjectLogMessageAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult, [QixName("qLogger")] string logger, [QixName("qVerbosity")] int verbosity, [QixName("qMessage")] string message)
        {
            return base.Session.SendAsync<T>(new Garvovex.Engine.Communication.IO.Request(asyncHandle, this.Handle, "InjectLogMessage", (IEnumerable<string>)null, new object[] { logger, verbosity, message }), onResult);
        }

        protected virtual bool OnInjectLogMessageAsync(Response response)
        {
            return response.Result<bool>("qReturn");
        }

        /// <summary>
        /// Returns the counter list, which is read from qCounters rather than qReturn.
        /// </summary>
        public IEnumerable<NxGetQixCounterResult> GetQixCounters()
        {
            return Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<IEnumerable<NxGetQixCounterResult>>(this.GetQixCountersAsync(), "GetQixCounters", base.Session.CancellationToken);
        }

        public System.Threading.Tasks.Task<IEnumerable<NxGetQixCounterResult>> GetQixCountersAsync()
        {
            return this.GetQixCountersAsync((AsyncHandle)null);
        }

        public System.Threading.Tasks.Task<IEnumerable<NxGetQixCounterResult>> GetQixCountersAsync(AsyncHandle asyncHandle)
        {
            return this.GetQixCountersAsync<IEnumerable<NxGetQixCounterResult>>(asyncHandle, new System.Func<Response, IEnumerable<NxGetQixCounterResult>>(this.OnGetQixCountersAsync));
        }

        public System.Threading.Tasks.Task<T> GetQixCountersAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult)
        {
            return base.Session.SendAsync<T>(new Garvovex.Engine.Communication.IO.Request(asyncHandle, this.Handle, "GetQixCounters", (IEnumerable<string>)null), onResult);
        }

        protected virtual IEnumerable<NxGetQixCounterResult> OnGetQixCountersAsync(Response response)
        {
            // Parsing uses the qCounters key, and the element type NxGetQixCounterResult decides
            // how each entry is mapped.
            return response.Result<IEnumerable<NxGetQixCounterResult>>("qCounters");
        }

        /// <summary>
        /// Returns nothing. The wrapper uses the non-generic AwaitResponse, and the request goes
        /// through the SendAsync overload that takes no onResult, so no field of the reply is read.
        /// </summary>
        public void ResetQixCounters()
        {
            Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(this.ResetQixCountersAsync(), "ResetQixCounters", base.Session.CancellationToken);
        }

        public System.Threading.Tasks.Task ResetQixCountersAsync()
        {
            return this.ResetQixCountersAsync((AsyncHandle)null);
        }

        public System.Threading.Tasks.Task ResetQixCountersAsync(AsyncHandle asyncHandle)
        {
            // There is no generic overload here, so a caller can't attach a parser to this
            // request.
            return base.Session.SendAsync(new Garvovex.Engine.Communication.IO.Request(asyncHandle, this.Handle, "ResetQixCounters", (IEnumerable<string>)null));
        }

        /// <summary>
        /// Same result-less shape as ResetQixCounters, with no arguments.
        /// </summary>
        public void ClearGenericCache()
        {
            Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(this.ClearGenericCacheAsync(), "ClearGenericCache", base.Session.CancellationToken);
        }

        public System.Threading.Tasks.Task ClearGenericCacheAsync()
        {
            return this.ClearGenericCacheAsync((AsyncHandle)null);
        }

        public System.Threading.Tasks.Task ClearGenericCacheAsync(AsyncHandle asyncHandle)
        {
            return base.Session.SendAsync(new Garvovex.Engine.Communication.IO.Request(asyncHandle, this.Handle, "ClearGenericCache", (IEnumerable<string>)null));
        }

        /// <summary>
        /// appName is the only argument sent, and nothing is read back.
        /// </summary>
        public void ClearPersistentSearchIndex([QixName("qAppName")] string appName)
        {
            Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(this.ClearPersistentSearchIndexAsync(appName), "ClearPersistentSearchIndex", base.Session.CancellationToken);
        }

        public Task ClearPersistentSearchIndexAsync([QixName("qAppName")] string appName)
        {
            return this.ClearPersistentSearchIndexAsync((AsyncHandle)null, appName);
        }

        public System.Threading.Tasks.Task ClearPersistentSearchIndexAsync(AsyncHandle asyncHandle, [QixName("qAppName")] string appName)
        {
            return base.Session.SendAsync(new Garvovex.Engine.Communication.IO.Request(asyncHandle, this.Handle, "ClearPersistentSearchIndex", (IEnumerable<string>)null, new object[] { appName }));
        }

        /// <summary>
        /// name and value are sent in that order. The stored value isn't returned, so GetSetting is
        /// needed to read it back.
        /// </summary>
        public void UpdateSetting([QixName("qName")] string name, [QixName("qValue")] string value)
        {
            Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(this.UpdateSettingAsync(name, value), "UpdateSetting", base.Session.CancellationToken);
        }

        public Task UpdateSettingAsync([QixName("qName")] string name, [QixName("qValue")] string value)
        {
            return this.UpdateSettingAsync((AsyncHandle)null, name, value);
        }

        public System.Threading.Tasks.Task UpdateSettingAsync(AsyncHandle asyncHandle, [QixName("qName")] string name, [QixName("qValue")] string value)
        {
            return base.Session.SendAsync(new Garvovex.Engine.Communication.IO.Request(asyncHandle, this.Handle, "UpdateSetting", (IEnumerable<string>)null, new object[] { name, value }));
        }

        /// <summary>
        /// Reads the setting from the qValue field of the reply, not from qReturn.
        /// </summary>
        public string GetSetting([QixName("qName")] string name)
        {
            return Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<string>(this.GetSettingAsync(name), "GetSetting", base.Session.CancellationToken);
        }

        public Task<string> GetSettingAsync([QixName("qName")] string name)
        {
            return this.GetSettingAsync((AsyncHandle)null, name);
        }

        public System.Threading.Tasks.Task<string> GetSettingAsync(AsyncHandle asyncHandle, [QixName("qName")] string name)
        {
            return this.GetSettingAsync<string>(asyncHandle, new Func<Response, string>(this.OnGetSettingAsync), name);
        }

        /// <summary>
        /// name is the single argument, and onResult decides how the reply becomes T.
        /// </summary>
        public System.Threading.Tasks.Task<T> GetSettingAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult, [QixName("qName")] string name)
        {
            return base.Session.SendAsync<T>(new Garvovex.Engine.Communication.IO.Request(asyncHandle, this.Handle, "GetSetting", (IEnumerable<string>)null, new object[] { name }), onResult);
        }

        protected virtual string OnGetSettingAsync(Response response)
        {
            return response.Result<string>("qValue");
        }

        /// <summary>
        /// Result-less request with no arguments.
        /// </summary>
        public void ReInitReservedMacros()
        {
            Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(this.ReInitReservedMacrosAsync(), "ReInitReservedMacros", base.Session.CancellationToken);
        }

        public System.Threading.Tasks.Task ReInitReservedMacrosAsync()
        {
            return this.ReInitReservedMacrosAsync((AsyncHandle)null);
        }

        public System.Threading.Tasks.Task ReInitReservedMacrosAsync(AsyncHandle asyncHandle)
        {
            return base.Session.SendAsync(new Garvovex.Engine.Communication.IO.Request(asyncHandle, this.Handle, "ReInitReservedMacros", (IEnumerable<string>)null));
        }

        /// <summary>
        /// The object returned holds two date strings, expiry and warning, with no date parsing
        /// applied.
        /// </summary>
        public GetExpiryDatesResult GetExpiryDates()
        {
            return Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<GetExpiryDatesResult>(this.GetExpiryDatesAsync(), "GetExpiryDates", base.Session.CancellationToken);
        }

        public Task<GetExpiryDatesResult> GetExpiryDatesAsync()
        {
            return this.GetExpiryDatesAsync((AsyncHandle)null);
        }

        public System.Threading.Tasks.Task<GetExpiryDatesResult> GetExpiryDatesAsync(AsyncHandle asyncHandle)
        {
            return this.GetExpiryDatesAsync<GetExpiryDatesResult>(asyncHandle, new Func<Response, GetExpiryDatesResult>(this.OnGetExpiryDatesAsync));
        }

        public System.Threading.Tasks.Task<T> GetExpiryDatesAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult)
        {
            return base.Session.SendAsync<T>(new Garvovex.Engine.Communication.IO.Request(asyncHandle, this.Handle, "GetExpiryDates", (IEnumerable<string>)null), onResult);
        }

        protected virtual GetExpiryDatesResult OnGetExpiryDatesAsync(Response response)
        {
            // Unlike the other parsers, this one reads through Value with the key result, where
            // the others use Result with a q-prefixed key.
            return response.Value<GetExpiryDatesResult>("result");
        }
        /// <summary>
        /// Runs once, before the type is first used, and registers it under the name InternalTest
        /// with null as the second argument.
        /// </summary>
        static InternalTest()
        {
            QixClassBase.RegisterQixType<InternalTest>("InternalTest", null);
        }
        /// <summary>
        /// Create new instance of InternalTest given the provided handle.
        /// </summary>
        public InternalTest(int handle) : base(handle, "InternalTest")
        {
        }
    }
    /// <summary>
    /// Plain value holder for GetExpiryDates. Its JSON keys qExpiryDate and qWarnDate match those
    /// declared on IGetExpiryDatesResult.
    /// </summary>
    [ValueClass]
    public class GetExpiryDatesResult : IGetExpiryDatesResult
    {
        [Newtonsoft.Json.JsonProperty("qExpiryDate")]
        public string ExpiryDate
        {
            get
            {
                return _expiryDate;
            }
            set
            {
                _expiryDate = value;
            }
        }
        /// <summary>
        /// Backing field for ExpiryDate, with no checks on set.
        /// </summary>
        private string _expiryDate;
        [Newtonsoft.Json.JsonProperty("qWarnDate")]
        public string WarnDate
        {
            get
            {
                return _warnDate;
            }
            set
            {
                _warnDate = value;
            }
        }
        private string _warnDate;
    }
}
namespace Garvovex.Engine.Communication.IpHelpers
{
    /**
     * Simple abstraction of the IpHelper API's into a more useful interface.
     */
    internal static class ManagedIpHelper
    {
        /// <summary>
        /// Calls the native table function twice: first with a null buffer and length 0 to learn
        /// the needed size, then with a buffer of that size. It requests IPv4 rows with owning
        /// process IDs. A zero result from the first call skips everything, and a non-zero result
        /// from the second leaves the list empty.
        /// </summary>
        public static IEnumerable<TcpRow> GetExtendedTcpTable(bool sorted)
        {
            List<TcpRow> tcpRows = new List<TcpRow>();

            IntPtr tcpTable = IntPtr.Zero;
            int tcpTableLength = 0;

            if (IpHelper.GetExtendedTcpTable(tcpTable, ref tcpTableLength, sorted, (int)AddressFamily.InterNetwork, IpHelper.TcpTableType.OwnerPidAll, 0) != 0)
            {
                try
                {
                    // tcpTableLength now holds the size reported by the first call. The buffer is
                    // allocated inside try, so finally frees it even if marshaling throws.
                    tcpTable = Marshal.AllocHGlobal(tcpTableLength);
                    if (IpHelper.GetExtendedTcpTable(tcpTable, ref tcpTableLength, true, (int)AddressFamily.InterNetwork, IpHelper.TcpTableType.OwnerPidAll, 0) == 0)
                    {
                        // Only the leading row count is taken from this structure; the rows
                        // themselves are read one by one below.
                        IpHelper.TcpTable table = (IpHelper.TcpTable)Marshal.PtrToStructure(tcpTable, typeof(IpHelper.TcpTable));

                        // Rows start right after the count field, so the first row pointer is the
                        // buffer start plus that field's size.
                        IntPtr rowPtr = (IntPtr)((long)tcpTable + Marshal.SizeOf(table.length));
                        // Each pass reads one native row at rowPtr and advances by the fixed row
                        // size. With a count of 3, rows are read at offsets s, s+r and s+2r, where
                        // s is the count field size and r is the row size.
                        for (int i = 0; i < table.length; ++i)
                        {
                            tcpRows.Add(new TcpRow((IpHelper.TcpRow)Marshal.PtrToStructure(rowPtr, typeof(IpHelper.TcpRow))));
                            rowPtr = (IntPtr)((long)rowPtr + Marshal.SizeOf(typeof(IpHelper.TcpRow)));
                        }
                    }
                }
                finally
                {
                    // Skips the free when allocation threw before tcpTable was set.
                    if (tcpTable != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(tcpTable);
                    }
                }
            }

            // Rows come back in buffer order, and the list is empty if either native call returned
            // non-zero.
            return tcpRows;
        }
    }

    /**
     * Simple abstruction of the over complex IpHelper IP obtaining API into a more readable Windows only solution
     */
    internal class TcpRow
    {
        /// <summary>
        /// All four fields are set once in the constructor and never change afterward.
        /// </summary>
        private readonly IPEndPoint _localEndPoint;
        private readonly IPEndPoint _remoteEndPoint;
        private readonly TcpState _state;
        private readonly int _processId;

        /// <summary>
        /// Copies the state and owning process ID directly, then rebuilds both ports from their
        /// separate bytes.
        /// </summary>
        public TcpRow(IpHelper.TcpRow tcpRow)
        {
            this._state = tcpRow.state;
            this._processId = tcpRow.owningPid;

            // The first two bytes become the high and low bytes: 0x1F, 0x90, 0, 0 gives 0x1F00 +
            // 0x90 = 8080. A non-zero third or fourth byte pushes the value above 65535, which
            // IPEndPoint rejects with ArgumentOutOfRangeException.
            int localPort = (tcpRow.localPort1 << 8)
                + tcpRow.localPort2
                + (tcpRow.localPort3 << 24)
                + (tcpRow.localPort4 << 16);

            // The address is widened to long and passed to IPEndPoint with no byte reordering
            // here.
            long localAddress = tcpRow.localAddr;
            this._localEndPoint = new IPEndPoint(localAddress, localPort);

            // Same byte arrangement as the local port.
            int remotePort = (tcpRow.remotePort1 << 8)
                + tcpRow.remotePort2
                + (tcpRow.remotePort3 << 24)
                + (tcpRow.remotePort4 << 16);

            long remoteAddress = tcpRow.remoteAddr;
            this._remoteEndPoint = new IPEndPoint(remoteAddress, remotePort);
        }

        /// <summary>
        /// Read-only access to the endpoints, state and process ID decoded in the constructor.
        /// </summary>
        public IPEndPoint LocalEndPoint { get { return this._localEndPoint; } }
        public IPEndPoint RemoteEndPoint { get { return this._remoteEndPoint; } }
        public TcpState State { get { return this._state; } }
        public int ProcessId { get { return this._processId; } }
    }
}
