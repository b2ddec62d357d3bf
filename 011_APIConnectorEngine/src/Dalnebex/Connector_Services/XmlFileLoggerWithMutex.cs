/*
 * Serializes the XML logger's event numbering and file writes on a mutex named from a prefix plus
 * a hash of the log directory. Unlike the cache and tracker variants, a five-second timeout skips
 * the action silently instead of throwing.
 */
using APIConnectorInterfaces;
using static APIConnectorInterfaces.Helpers;
using System;
using System.Threading;
using System.Xml.Linq;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
	/// <summary>
	/// Class to wrap up our logging mechanism.
	/// </summary>
	public class XmlFileLoggerWithMutex:XmlFileLoggerGeneric
	{
		public XmlFileLoggerWithMutex(string dir, eLogLevel logLevel, Func<XElement[]> getAdditionalElements) : base(dir, logLevel, getAdditionalElements)
		{
			_mutex = Util.GetGloballyAccessibleMutex("XmlFileLoggerWithMutex_" + Security.Hash(dir));
		}

		public XmlFileLoggerWithMutex(string dir, eLogLevel logLevel) : this(dir, logLevel, null)
		{
		}

		protected override void RunLocked(Action action)
		{
			bool haveMutex = false;
			try
			{
				try
				{
					haveMutex = _mutex.WaitOne(5000, false);
					if (!haveMutex)
						return;
				}
				catch (AbandonedMutexException)
				{
					// Ownership passes to this thread when the mutex is abandoned, so the mutex is
					// released in the finally block.
					haveMutex = true;
				}
				action();
			}
			finally
			{
				if (haveMutex)
				{
					_mutex.ReleaseMutex();
				}
			}
		}

		private readonly Mutex _mutex;
	}
}
