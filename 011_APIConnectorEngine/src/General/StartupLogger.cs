using System;
using System.IO;

namespace APIConnectorEngine.General
{
	/// <summary>
	/// Class to handle our startup log
	/// </summary>
	public sealed class StartupLogger
	{
		private readonly string _file;
		private readonly object _lock = new object();
    
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="fileName"></param>
		public StartupLogger(string fileName)
		{
			// The file is resolved against the application base folder, not the current directory.
			_file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
			// Each new instance starts with an empty log.
			DeleteLog();
		}

		/// <summary>
		/// This deletes our log!
		/// </summary>
		public void DeleteLog()
		{
			lock (_lock)
			{
				try
				{
					if (File.Exists(_file))
					{
						File.Delete(_file);
					}
				}
				catch (Exception)
				{
					//really do not care!
				}
			}
		}
	
		/// <summary>
		/// Log a line to our startup log file (will be deleted on required)
		/// </summary>
		/// <param name="msg">The message to log.</param>
		public void LogToStartUpLog(string msg)
		{
			// Uses the current culture's date format; the console copy is written even when the
			// file write fails.
			string text = DateTime.Now + "\t" + msg;
			Console.WriteLine(text);
			lock (_lock)
			{
				try
				{
					File.AppendAllText(_file, text + Environment.NewLine);
				}
				catch (Exception)
				{
					//really do not care, because this is just a very basic log!
				}
			}
		}
	}
}
