namespace Garvovex.Engine
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Linq;
	using System.Management;
	using System.Net;
	using System.Net.NetworkInformation;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;
	using Communication.IpHelpers;

	[Obsolete("use Location.FromUri to connect to Garvovex Sense")]
	public static partial class EngineUriResolver
	{
		[DllImport("ntdll.dll")]
		private static extern int NtQueryInformationProcess(IntPtr processHandle, int processInformationClass,
			ref ProcessBasicInformation processInformation, int processInformationLength, out int returnLength);

		private static readonly Dictionary<int, IEnumerable<string>> ProcessCommandlineArgumentLookup = new Dictionary<int, IEnumerable<string>>();

		[Obsolete("use Location.FromUri to connect to Garvovex Sense")]
		public static Uri GarvovexEngineUrl(int processId)
		{
			string scheme = "ws";
			string host = "127.0.0.1";

			if (IsService(processId))
			{
				scheme = "wss";
				host = GetFullyQualifiedLocalMachineName();
			}
			else
			{
				// With no recognised switch the helper returns null and ws stays, while an
				// argument such as -forcetls gives wss.
				scheme = GetCommandLineWebSocketScheme(processId) ?? scheme;

				if (IsServer(processId))
				{
					host = GetFullyQualifiedLocalMachineName();
				}
			}

			// This can block for up to ten seconds while the process has not yet opened a
			// listening port.
			var port = GetFirstProcessPortInRange(processId);

			return new Uri(string.Format("{0}://{1}:{2}/", scheme, host, port));
		}

		internal static string GetCommandLineWebSocketScheme(int processId)
		{
			var schemeByNoTlsSwitch = new[] { "forcenotls" };
			var schemeByTlsSwitch = new[] { "forcetls", "f", "nextserver" };

			// Arguments are checked in command-line order and the first matching switch wins, so
			// -forcenotls -forcetls gives ws.
			foreach (var argument in GetProcessCommandlineArguments(processId))
			{
				if (schemeByNoTlsSwitch.Contains(argument))
				{
					return "ws";
				}

				if (schemeByTlsSwitch.Contains(argument))
				{
					return "wss";
				}
			}

			return null;
		}

		/// <summary>
		/// Laid out to match the buffer NtQueryInformationProcess fills for information class 0;
		/// only the parent process id is read.
		/// </summary>
		private struct ProcessBasicInformation
		{
			readonly IntPtr ExitStatus;
			readonly IntPtr PepBaseAddress;
			readonly IntPtr AffinityMask;
			readonly IntPtr BasePriority;
			readonly IntPtr UniqueProcessID;
			internal IntPtr InheritedFromUniqueProcessId;
		}

		private static bool IsService(int processId)
		{
			return IsService(Process.GetProcessById(processId));
		}

		[EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
		private static bool IsService(Process process)
		{
			ProcessBasicInformation basicInformation = new ProcessBasicInformation();
			int basicInformationLength;
			// ReSharper disable once InconsistentNaming
			const int ProcessBasicInformation = 0;
			var handle = process.Handle;
			var res = NtQueryInformationProcess(handle, ProcessBasicInformation,
				ref basicInformation, Marshal.SizeOf(basicInformation), out basicInformationLength);

			// A nonzero status from the native call is surfaced as a Win32Exception rather than
			// read as not-a-service.
			if (res != 0)
			{
				throw new Win32Exception(res);
			}

			try
			{
				// A parent that has exited or cannot be opened throws here and is treated as not a
				// service.
				return Process.GetProcessById(basicInformation.InheritedFromUniqueProcessId.ToInt32()).ProcessName.Equals("services");
			}
			catch (Exception)
			{
				return false;
			}
		}

		[EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
		internal static IEnumerable<string> GetProcessCommandlineArguments(int processId)
		{
			// Once an id is stored, later calls for it skip the WMI query and return the stored
			// array.
			if (ProcessCommandlineArgumentLookup.ContainsKey(processId))
			{
				return ProcessCommandlineArgumentLookup[processId];
			}

			string commandLine;

			using (var searcher = new ManagementObjectSearcher("SELECT CommandLine FROM Win32_Process WHERE ProcessId = " + processId))
			{
				commandLine =
					(from ManagementObject o in searcher.Get()
						select (o["CommandLine"] ?? string.Empty).ToString().ToLowerInvariant()).FirstOrDefault() ?? string.Empty;
			}

			var parameterPrefixes = new[] { '-', '/' };
			// Only space-separated tokens starting with - or / are kept, with every leading prefix
			// character trimmed; since the line was lower-cased, "app.exe /ForceTLS --f x" yields
			// forcetls and f.
			ProcessCommandlineArgumentLookup.Add(
				processId,
				commandLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
					.Where(s => parameterPrefixes.Contains(s[0]))
					.Select(s => s.TrimStart(parameterPrefixes))
					.ToArray());

			return ProcessCommandlineArgumentLookup[processId];
		}

		private const int WaitForOpenPortTimeoutMilliseconds = 10000;
		
		/// <summary>
		/// Get a listening port from the engine process, tries while within the timeout
		/// </summary>
		private static int GetFirstProcessPortInRange(int processId)
		{
			var stopwatch = new Stopwatch();
			stopwatch.Start();
			do
			{
				// The table is rescanned every 10 ms until a listening row owned by the process
				// appears or the timeout passes, after which an exception is thrown.
				var firstListeningTcpTableRow = ManagedIpHelper.GetExtendedTcpTable(true)
					.FirstOrDefault(row => row.ProcessId == processId && row.State == TcpState.Listen);

				if (firstListeningTcpTableRow != null)
				{
					return firstListeningTcpTableRow.LocalEndPoint.Port;
				}

				System.Threading.Thread.Sleep(10);
			} while (stopwatch.ElapsedMilliseconds < WaitForOpenPortTimeoutMilliseconds);

			throw new Exception("No open ports in range found");
		}

		private static string GetFullyQualifiedLocalMachineName()
		{
			var domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
			var name = Dns.GetHostName();
			
			// A host name that already contains the domain is returned unchanged; otherwise host
			// srv with domain corp.local becomes srv.corp.local.
			if (name.Contains(domainName))
			{
				return name;
			}

			return name + "." + domainName;
		}

		[Obsolete("use Location.FromUri to connect to Garvovex Sense")]
		public static int[] GetEnginePids()
		{
			return Process.GetProcessesByName("Engine")
				.Concat(Process.GetProcessesByName("SelneTro"))
				.Select(process => process.Id)
				.ToArray();
		}
	}
}
