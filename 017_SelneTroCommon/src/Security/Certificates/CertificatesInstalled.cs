/*
 * Waits on a background thread for a named event saying that certificates are installed, and
 * raises CertificatesInstalledEventHandler once when the event is seen. The event is a
 * manual-reset, name-based event, so Signal from any process that opens the same name wakes the
 * waiter; an administrator process also listens on a Global-namespace event. Start launches the
 * polling thread, and Stop only clears the _running flag, which the thread checks about once a
 * second. After the thread exits, whether signalled or stopped, _running is false again and Start
 * can launch a new thread.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Threading;
using SelneTro.Common.Security.Privileges;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging;
using Format = SelneTro.ExtendedFramework.Extensions.Format;

namespace SelneTro.Common.Security.Certificates
{
	[SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "This kind of class typically lives throughout the lifetime of the process")]
	public class CertificatesInstalled : ICertificatesInstalled
	{
		private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;

		private readonly IQSLog _securityLog;
		/// <summary>
		/// Volatile because it is written by Start, Stop and the worker thread and read in the
		/// worker's loop.
		/// </summary>
		private volatile bool _running;
		private IThreadWrapper _checkCertStatusThread;
		private readonly Func<ThreadStart, IThreadWrapper> _newThreadWrapper;
		private readonly EventWaitHandle _certsInstalledGlobalEvent;
		private readonly EventWaitHandle _certsInstalledEvent;

		public event EventHandler CertificatesInstalledEventHandler;

		public CertificatesInstalled(IQSLogManager logManager, Func<ThreadStart, IThreadWrapper> newThreadWrapper, ISystemPrivileges systemPrivileges)
		{
			_securityLog = logManager.GetLogger(Facility.Security, _declaringType);
			_newThreadWrapper = newThreadWrapper;
			_running = false;
			// The name is built from the executing assembly's name, so every process loading the
			// same assembly shares the event. Manual reset keeps it signalled until Reset, so a
			// later Start finds it signalled at once.
			_certsInstalledEvent = new EventWaitHandle(false, EventResetMode.ManualReset, Format.AsInvariant($"{Assembly.GetExecutingAssembly().GetName().Name}_CertificatesInstalled"));

			// Creating a Global\ named object typically needs elevated rights, so only an
			// administrator opens the cross-session event.
			if (systemPrivileges.IsAdministrator())
			{
				_certsInstalledGlobalEvent = new EventWaitHandle(false, EventResetMode.ManualReset, Format.AsInvariant($"Global\\{Assembly.GetExecutingAssembly().GetName().Name}_CertificatesInstalled"));
			}
		}

		/// <summary>
		/// Sets both events; the global one may be null when not running as administrator.
		/// </summary>
		public void Signal()
		{
			_certsInstalledEvent.Set();
			_certsInstalledGlobalEvent?.Set();
		}

		public void Reset()
		{
			_certsInstalledEvent.Reset();
			_certsInstalledGlobalEvent?.Reset();
		}

		/// <summary>
		/// A second Start while the thread is running is ignored and only logged.
		/// </summary>
		public void Start()
		{
			if (_running)
			{
				_securityLog.Debug("CheckCertStatusThread is already running");
				return;
			}

			_running = true;
			StartCheckCertStatusThread();
			_securityLog.Debug("Started CheckCertStatusThread");
		}

		/// <summary>
		/// The thread notices within about one second and then exits without raising the event.
		/// </summary>
		public void Stop()
		{
			if (_running)
			{
				_running = false;
				_securityLog.Debug("CheckCertStatusThread will be stopped");
			}
		}

		private void StartCheckCertStatusThread()
		{
			_checkCertStatusThread = _newThreadWrapper(CheckCertStatusThread);
			_checkCertStatusThread.Start();
		}

		private void CheckCertStatusThread()
		{
			try
			{
				// Each wait lasts one second, so a cleared _running flag is seen within that time.
				while (_running)
				{
					if (_certsInstalledGlobalEvent != null)
					{
						// We want to catch both a signal to a local and a global event
						if (WaitHandle.WaitAny(new WaitHandle[] { _certsInstalledEvent, _certsInstalledGlobalEvent}, TimeSpan.FromSeconds(1)) != WaitHandle.WaitTimeout)
						{
							break;
						}
					}
					else
					{
						if (_certsInstalledEvent.WaitOne(TimeSpan.FromSeconds(1)))
						{
							break;
						}
					}
				}

				_securityLog.Debug("Stopped checking for certificates");

				// False when Stop caused the exit, so the event fires only on a real signal.
				if (_running)
				{
					OnCertificatesInstalled();
					_securityLog.Debug("Fired CertificatesInstalled event");
				}
			}
			finally
			{
				// Runs even if a handler throws, so Start can always launch a new thread
				// afterwards.
				_running = false;
			}
		}

		private void OnCertificatesInstalled()
		{
			// With no subscriber, nothing is raised and nothing is logged, and the signal is used
			// up for this run.
			if (CertificatesInstalledEventHandler != null)
			{
				CertificatesInstalledEventHandler(this, EventArgs.Empty);
				_securityLog.Debug("Certificates are correctly installed");
			}
		}
	}
}
