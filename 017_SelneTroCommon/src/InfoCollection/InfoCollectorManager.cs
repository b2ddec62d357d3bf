/*
 * Prepares the shared settings and host-level data that EventInfoCollector reads. The constructor
 * only checks and stores its dependencies, and Init must run afterwards. Init creates the logger
 * and chooses the endpoint, which is a fixed local default unless a valid URI is passed in. It
 * then enables collection and writes the build version, DNS host name and OS version into the
 * invariant data object. Two small property-bag classes back the settings and invariant-data
 * interfaces.
 */
using System;
using SelneTro.Common.Wrappers;
using SelneTro.Communication.Security.Certificates;
using SelneTro.Logging;

namespace SelneTro.Common.InfoCollection
{
	public class InfoCollectorManager : IInfoCollectorManager
	{
		private readonly Lazy<IDnsHandler> _dnsHandler;

		private readonly Lazy<IQSLogManager> _logManager;

		private readonly IAssemblyFactory _assemblyFactory;

		private IInfoCollectorSettings _settings;

		private IInfoCollectorInvariantData _collectorInvariantData;

		private IQSLog _systemLog;

		public InfoCollectorManager(Lazy<IQSLogManager> logManager, Lazy<IDnsHandler> dnsHandler, IAssemblyFactory assemblyFactory, IInfoCollectorSettings settings, IInfoCollectorInvariantData collectorInvariantData)
		{
			if (logManager == null)
			{
				throw new ArgumentNullException("logManager");
			}
			if (dnsHandler == null)
			{
				throw new ArgumentNullException("dnsHandler");
			}
			if (assemblyFactory == null)
			{
				throw new ArgumentNullException("assemblyFactory");
			}
			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}
			if (collectorInvariantData == null)
			{
				throw new ArgumentNullException("collectorInvariantData");
			}
			_dnsHandler = dnsHandler;
			_assemblyFactory = assemblyFactory;
			_settings = settings;
			_collectorInvariantData = collectorInvariantData;
			_logManager = logManager;
		}

		public void Init(string settingsFromPrompt = null)
		{
			// The logger is created here, not in the constructor, and the two setup steps log
			// through it, so they must run after this line.
			_systemLog = _logManager.Value.GetLogger(Facility.Domain, GetType());
			SetupSettings(settingsFromPrompt);
			SetupInvariantData();
			_systemLog.InfoFormat("Initialized info collection with url '{0}' to monitor service", _settings.Endpoint);
		}

		private void SetupSettings(string settingsFromPrompt)
		{
			Uri endpoint = new Uri("http://localhost:6525/api/");
			// A blank or whitespace argument keeps the default endpoint. An argument that cannot
			// be parsed is logged as a warning and also keeps the default.
			if (!string.IsNullOrWhiteSpace(settingsFromPrompt))
			{
				try
				{
					endpoint = new Uri(settingsFromPrompt);
				}
				catch (UriFormatException)
				{
					_systemLog.WarnFormat("Command prompt parameter '{0}' isn't a valid Uri to call QvMonitor with!", settingsFromPrompt);
				}
			}
			_settings.Endpoint = endpoint;
			// Collection is switched on whether or not the argument was accepted.
			_settings.IsEnabled = true;
		}

		private void SetupInvariantData()
		{
			string text = null;
			try
			{
				// Prefers the informational version. An ApplicationException is logged and falls
				// through to the name version below, and so does a null or empty result.
				text = _assemblyFactory.GetCallingAssembly().GetInformationalVersion();
			}
			catch (ApplicationException)
			{
				_systemLog.Error("Fail to get informational version. Will fall back to file version. Check build script for generation of Informational Version Attribute");
			}
			if (string.IsNullOrEmpty(text))
			{
				text = _assemblyFactory.GetCallingAssembly().GetNameVersion();
			}
			_collectorInvariantData.BuildVersion = text;
			// The host name comes from the handler's DNS lookup for the local machine.
			_collectorInvariantData.HostName = _dnsHandler.Value.FindDnsMachineForLocalhost();
			_collectorInvariantData.ServerOs = Environment.OSVersion.ToString();
		}
	}
	internal class InfoCollectorInvariantData : IInfoCollectorInvariantData
	{
		public string HostName { get; set; }

		public string BuildVersion { get; set; }

		public string ServerOs { get; set; }
	}
	internal class InfoCollectorSettings : IInfoCollectorSettings
	{
		public Uri Endpoint { get; set; }

		public bool IsEnabled { get; set; }
	}
}
