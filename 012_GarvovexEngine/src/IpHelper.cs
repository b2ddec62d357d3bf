using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace Garvovex.Engine.Communication.IpHelpers
{
    /// <summary>
    /// The native IP helper call behind ManagedIpHelper (Windows only).
    /// </summary>
    internal static class IpHelper
    {
        public const string DllName = "iphlpapi.dll";

        [DllImport(DllName, SetLastError = true)]
        public static extern uint GetExtendedTcpTable(IntPtr tcpTable, ref int tcpTableLength, bool sort, int ipVersion, TcpTableType tcpTableType, int reserved);

        /// <summary>
        /// The members take the implicit values 0 to 8. The native call reads the number, so the
        /// order must not change.
        /// </summary>
        public enum TcpTableType
        {
            BasicListener,
            BasicConnections,
            BasicAll,
            OwnerPidListener,
            OwnerPidConnections,
            OwnerPidAll,
            OwnerModuleListener,
            OwnerModuleConnections,
            OwnerModuleAll,
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct TcpTable
        {
            public int length;
            /// <summary>
            /// Only the first row is declared. Further rows follow it in the buffer and must be
            /// read by offset.
            /// </summary>
            public TcpRow row;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct TcpRow
        {
            public TcpState state;
            public uint localAddr;
            /// <summary>
            /// The port sits in network order in the first two bytes. For example, 0x1F then 0x90
            /// gives 0x1F * 256 + 0x90 = 8080.
            /// </summary>
            public byte localPort1;
            public byte localPort2;
            public byte localPort3;
            public byte localPort4;
            public uint remoteAddr;
            public byte remotePort1;
            public byte remotePort2;
            public byte remotePort3;
            public byte remotePort4;
            /// <summary>
            /// Because rows carry owningPid, only the OwnerPid table types match this layout.
            /// </summary>
            public int owningPid;
        }
    }
}
