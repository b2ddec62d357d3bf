using System;
using System.IO;
using System.Text;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Microsoft.VisualBasic.FileIO;
using FileSystem = Microsoft.VisualBasic.FileIO.FileSystem;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
	/// <summary>
	/// Abstract file cache: each key maps to one file in CacheFolder, named by CleanFileName plus
	/// the configured extension. Subclasses supply RunLocked to serialise writes and deletes.
	/// </summary>
	public abstract class FileBasedCacheGeneric : ICache
	{
		/// <summary>
		/// The encrypted file extension used
		/// </summary>
		public static readonly string EncryptedFileExtension = ".cache";

		/// <summary>
		/// The cache folder
		/// </summary>
		protected readonly string CacheFolder;

		/// <summary>
		/// The file extension in use (to allow caching of JSON for example)
		/// </summary>
		private readonly string _fileExtension;

		protected readonly IQwcLogger Logger;

		/// <summary>
		/// Runs the action under whatever exclusive access the subclass provides; the cache calls
		/// it around writes and deletes.
		/// </summary>
		protected abstract void RunLocked(Action a);

		/// <summary>
		/// Initializes a new instance of the <see cref="FileBasedCacheGeneric"/> class.
		/// </summary>
		/// <param name="cacheFolder">The cache folder.</param>
		/// <param name="logger">The logger.</param>
		/// <exception cref="ArgumentException">logger is null</exception>
		protected FileBasedCacheGeneric(string cacheFolder, IQwcLogger logger)
			: this(cacheFolder, EncryptedFileExtension, logger)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FileBasedCacheGeneric"/> class.
		/// </summary>
		/// <param name="cacheFolder">The cache folder.</param>
		/// <param name="fileExtension">The file ext.</param>
		/// <param name="logger">The logger.</param>
		/// <exception cref="ArgumentException">logger is null</exception>
		protected FileBasedCacheGeneric(string cacheFolder,
			string fileExtension,
			IQwcLogger logger)
		{
			CacheFolder = cacheFolder;
			_fileExtension = fileExtension;

			// The folder and extension are assigned before this check, but a null logger still
			// fails construction.
			if (logger == null)
			{
				throw new ArgumentException("logger is null");
			}

			Logger = logger;
		}

		/// <summary>
		/// Deletes the item from the cache if present
		/// </summary>
		/// <param name="key">The key</param>
		bool ICache.DeleteCacheItemIfOlderThan(string key, TimeSpan deleteIfOlderThan)
		{
			// A null key reports "not deleted" (false), while a missing file below reports true.
			if (key == null)
			{
				return false;
			}
			
			key = Path.Combine(CacheFolder, CleanFileName(key, _fileExtension));
			
			FileInfo fi = new FileInfo(key);

			if (fi.Exists)
			{
				// Age is measured from the last write, which SaveToCache sets to the save time.
				if (DateTime.Now - fi.LastWriteTime > deleteIfOlderThan)
				{
					RunLocked(() => fi.Delete());
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				// An absent file counts as already deleted, so callers can treat true as "no item
				// remains".
				return true;
			}
		}

		/// <summary>
		/// Clears the cache.
		/// </summary>
		/// <param name="searchPattern">The filename pattern to search on. Returns the count of items deleted</param>
		/// <param name="ifOlderThan">An optional parameter specifying to only delete files older than the given value. Defaults to all files in the path that match the search pattern</param>
		private int clearCache(string searchPattern, TimeSpan? ifOlderThan)
		{
			int count = 0;
			try
			{
				if (Directory.Exists(CacheFolder))
				{
					// The extension is appended to the pattern, so "*" matches only this cache's
					// files, e.g. "*.cache".
					foreach (string file in Directory.GetFiles(CacheFolder, searchPattern + _fileExtension))
					{
						// With no age given, every matching file is deleted; these deletes do not
						// go through RunLocked.
						if (ifOlderThan != null)
						{
							FileInfo fi = new FileInfo(file);
							if (DateTime.Now - fi.LastWriteTime > ifOlderThan)
							{
								File.Delete(file);
								count++;
							}
						}
						else
						{
							File.Delete(file);
							count++;
						}
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
			return count;
		}
		int ICache.ClearCache(string searchPattern, TimeSpan? ifOlderThan) => clearCache(searchPattern, ifOlderThan);
		void ICache.ClearCache()
		{
			try
			{
				if (Directory.Exists(CacheFolder))
				{
					// Deletes the whole folder, to the recycle bin, not only files with this
					// cache's extension.
					RunLocked(()=>FileSystem.DeleteDirectory(CacheFolder, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin));
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Saves to cache.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="data">The data.</param>
		void ICache.SaveToCache(string key, string data)
		{
			string file;
			try
			{
				file = Path.Combine(CacheFolder, CleanFileName(key, _fileExtension));
				// Example: a folder path of 200 characters leaves room for only 48 in the cleaned
				// name and extension; longer keys are skipped with a warning instead of being
				// written.
				if (file.Length > 248)
				{
					Logger.Warn(this, null, "Data not cached for " + key + ", filename too long");
					return;
				}

				// Directory creation and writing happen inside the lock, so another process cannot
				// delete the folder between the two steps.
				RunLocked(() =>
				{
					FileInfo fi = new FileInfo(file);
					if (!Directory.Exists(fi.DirectoryName))
					{
						Directory.CreateDirectory(fi.DirectoryName);
					}
					File.WriteAllText(file, data);
					// All three timestamps are set to one instant, so both age checks and
					// CreatedAt match the moment of saving, even when a file is overwritten.
					DateTime now = DateTime.Now;
					File.SetCreationTime(file, now);
					File.SetLastAccessTime(file, now);
					File.SetLastWriteTime(file, now);
				});
			}
			catch (Exception e)
			{
				// Failures are logged and swallowed; a failed save just means a later cache miss.
				Logger.Error(this, e,
					"Error caching content for key " + key +
					". This exception will not be raised and the connector should continue as though cached content was not found.",
					new AdditionalInfo().Add("path", key));
			}
		}

		/// <summary>
		/// Cleans the filename.
		/// </summary>
		/// <param name="input">The input.</param>
		/// <param name="fileExtension"></param>
		/// <returns></returns>
		public static string CleanFileName(string input, string fileExtension)
		{
			// Replaces path and drive separators and '?' so a URL-like key stays a single file
			// name. Distinct keys can collide, e.g. "a/b" and "a:b" both become "a_b".
			StringBuilder sb = new StringBuilder(input);
			sb.Replace("/", "_");
			sb.Replace(":", "_");
			sb.Replace("|", "_");
			sb.Replace("\\", "_");
			sb.Replace("?", "_");
			sb.Append(fileExtension);
			return sb.ToString();
		}

		ICachedItem ICache.GetCachedItem(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}

			string file = Path.Combine(CacheFolder, CleanFileName(path, _fileExtension));
			try
			{
				// Returns null when the file does not exist; the data is read only later, when
				// Data is accessed.
				return FileCachedItem.Create(file);
			}
			catch (Exception e)
			{
				Logger.Error(this, e,
					"Error retrieving cached content for key " + file +
					". This exception will not be raised and the connector should continue as though cached content was not found.",
					new AdditionalInfo().Add("path", path).Add("file", file));
			}

			return null;
		}
		string ICache.GetFromCache(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}

			string file = Path.Combine(CacheFolder, CleanFileName(path, _fileExtension));
			try
			{
				//check the cache is there.
				if (File.Exists(file))
				{
					// FileShare.ReadWrite lets the read proceed while another handle has the file
					// open for writing; reads do not take the lock.
					using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					using (StreamReader sr = new StreamReader(fs))
					{
						return sr.ReadToEnd();
					}
				}
				else
				{
					return null;
				}
			}
			catch (Exception e)
			{
				Logger.Error(this, e,
					"Error retrieving cached content for key " + file +
					". This exception will not be raised and the connector should continue as though cached content was not found.",
					new AdditionalInfo().Add("path", path).Add("file", file));
			}
			
			return null;
		}

		/// <summary>
		/// Represents a cache item with the file info.
		/// </summary>
		private class FileCachedItem : ICachedItem
		{
			/// <summary>
			/// Prevents a default instance of the <see cref="FileCachedItem"/> class from being created.
			/// </summary>
			/// <param name="fileName">Name of the file.</param>
			private FileCachedItem(string fileName)
			{
				_fileName = fileName;
			}

			/// <summary>
			/// Creates the specified file.
			/// </summary>
			/// <param name="file">The file.</param>
			/// <returns></returns>
			internal static FileCachedItem Create(string file)
			{
				//check the cache is there.
				if (File.Exists(file))
				{
					return new FileCachedItem(file);
				}
				return null;
			}
		
			/// <summary>
			/// Gets the data.
			/// </summary>
			/// <value>
			/// The data.
			/// </value>
			string ICachedItem.Data
			{
				get
				{
					using (FileStream fs = new FileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					using (StreamReader sr = new StreamReader(fs))
					{
						return sr.ReadToEnd();
					}
				}
			}

			/// <summary>
			/// Gets the creation date.
			/// </summary>
			/// <value>
			/// The creation date.
			/// </value>
			DateTime ICachedItem.CreatedAt => File.GetCreationTime(_fileName);

			/// <summary>
			/// The file name
			/// </summary>
			private readonly string _fileName;
		}
	}
}
