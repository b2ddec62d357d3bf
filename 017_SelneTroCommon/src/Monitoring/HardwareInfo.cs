/*
 * Collects host hardware facts at construction (processor name from the registry, logical
 * processor count, total physical memory) and writes them as Info entries through the log master,
 * along with details of every ready drive and every network interface. Each entry goes through
 * AddServiceLogging with the given use case, a 0 code and the text "Success" ahead of the message.
 * Byte sizes are also shown in GB with two decimals in invariant culture.
 */
using SelneTro.Common.Logging;
using SelneTro.Logging;
using System;
using System.Globalization;
using System.Net.NetworkInformation;
using SelneTro.ExtendedFramework.Extensions;
using Microsoft.VisualBasic.Devices;
using Microsoft.Win32;
using System.IO;

namespace SelneTro.Common.Monitoring
{
	public class HardwareInfo : IHardwareInfo
	{
		private readonly IQSLogManager _logManager;

		private readonly ILogMaster _logMaster;

		private const string REGISTRY_PROCESSOR_NAME_STRING = "ProcessorNameString";

		public HardwareInfo(IQSLogManager logManager, ILogMaster logMaster)
		{
			if (logManager == null) throw new ArgumentNullException("logManager");

			_logManager = logManager;

			_logMaster = logMaster;

			// Reads the first processor's registry key under HKLM; if the key is absent,
			// CpuLongName stays null and logs as blank.
			var key = Registry.LocalMachine.OpenSubKey(@"Hardware\Description\System\CentralProcessor\0",
																RegistryKeyPermissionCheck.ReadSubTree);
			if (key != null)
			{
				CpuLongName = key.GetValue(REGISTRY_PROCESSOR_NAME_STRING).ToString();
			}

			Cores = Environment.ProcessorCount;
			// Total physical memory in bytes, from the Visual Basic ComputerInfo class.
			RAM = new ComputerInfo().TotalPhysicalMemory;

		}

		/// <summary>
		/// Divides by 1024 three times: 17179869184 bytes gives 16, which the callers' format shows
		/// as "16.00".
		/// </summary>
		private static double ConvertBytesToGigaBytes(double bytes)
		{
			return bytes / 1024 / 1024 / 1024;
		}

		public void LogHardwareInformation(UseCase useCase = UseCase.Undefined, GarvovexService garvovexService = GarvovexService.Undefined)
		{
			string memoryInGigaBytes;
			// RAM is converted from ulong to double for the division.
			var gigaBytes = ConvertBytesToGigaBytes(RAM);
			memoryInGigaBytes = gigaBytes.ToString("0.00", CultureInfo.InvariantCulture);

			// CPU name and core count share one entry; Cores is the logical processor count from
			// Environment.
			_logMaster.AddServiceLogging(_logManager, GetType(), QSLogLevel.Info, useCase, 0, @"Success", string.Format(CultureInfo.InvariantCulture, @"CPU architecture is: {0} , total number of cores: {1}", CpuLongName, Cores.ToString(CultureInfo.InvariantCulture)));

			_logMaster.AddServiceLogging(_logManager, GetType(), QSLogLevel.Info, useCase, 0, @"Success", @"Total amount of system physical RAM available is: " + RAM.ToString(CultureInfo.InvariantCulture) + " (" + memoryInGigaBytes.ToString(CultureInfo.InvariantCulture) + " GB(s))");

			// for each media - record available space
			foreach (var driveInfo in DriveInfo.GetDrives())
			{
				// Drives that are not ready, such as an empty removable drive, are skipped, since
				// reading their size or label throws IOException.
				if (driveInfo.IsReady)
				{
					var freeSpace = driveInfo.AvailableFreeSpace;
					var totalSpace = driveInfo.TotalSize;

					var totalFreeSpace = @"Free space: " + driveInfo.AvailableFreeSpace.ToString(CultureInfo.InvariantCulture) + @" bytes("
						+ ConvertBytesToGigaBytes(freeSpace).ToString("0.00", CultureInfo.InvariantCulture) + @" GB(s))";

					var totalDiskSpace = @"Total disk space: " + driveInfo.TotalSize.ToString(CultureInfo.InvariantCulture) + " bytes ("
						+ ConvertBytesToGigaBytes(totalSpace).ToString("0.00", CultureInfo.InvariantCulture) + " GB(s))";

					var diskVolumeLabel = @": Volume label: " + driveInfo.VolumeLabel;
					var diskFileSystem = @", File system: " + driveInfo.DriveFormat;

					_logMaster.AddServiceLogging(_logManager, GetType(), QSLogLevel.Info, useCase, 0, @"Success",
                        @"Disk " + driveInfo.Name + diskVolumeLabel + ", " + totalFreeSpace + ", " + totalDiskSpace + diskFileSystem);
				}
			}

			//getting infos about network media and NICs
			foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
			{
				// The IP settings supply the DNS fields logged below.
				IPInterfaceProperties properties = nic.GetIPProperties();

				var nicId = @"Id: " + nic.Id + @", ";
				var nicInOnlyLogic = @"Inbound only: " + nic.IsReceiveOnly.ToString(CultureInfo.InvariantCulture) + @", ";
				var nicStatus = @"Status: " + nic.OperationalStatus.ToString() + @", ";
				// Speed is the link speed in bits per second, as reported by the interface.
				var nicSpeed = @"Speed: " + nic.Speed.AsInvariant() + @", ";
				var nicMulticast = @"Multicast: " + nic.SupportsMulticast.ToString(CultureInfo.InvariantCulture) + @", ";
				var dnsEnabled = @"DNS enabled: " + properties.IsDnsEnabled.ToString(CultureInfo.InvariantCulture) + @", ";
				var dnsSufix = @"DNS suffix: " + properties.DnsSuffix + @", ";
				var dynamicDNS = @"Dynamic DNS: " + properties.IsDynamicDnsEnabled.ToString(CultureInfo.InvariantCulture);

				// One log entry per interface, with its name followed by the comma-separated
				// properties built above.
				_logMaster.AddServiceLogging(_logManager, GetType(), QSLogLevel.Info, useCase, 0, @"Success", @"Network Interface Card (NIC) number " + nic.Name + ": Properties: " + nicId + nicInOnlyLogic + nicStatus + nicSpeed + nicMulticast + dnsEnabled + dnsSufix + dynamicDNS);
			}
		}

		public string CpuLongName { get; private set; }

		public int Cores { get; private set; }

		public ulong RAM { get; private set; }
	}
}
