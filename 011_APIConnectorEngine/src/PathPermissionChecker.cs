/*
 * Decides whether a file system path may be accessed, given a list of allowed paths. The
 * constructor picks one strategy. Everything is denied when the list is null or empty. Everything
 * is allowed when it is exactly the single entry "*". Otherwise SimplePathChecker allows a path
 * when it, or any of its ancestors, equals an allowed directory ignoring case. Both public checks
 * reject a null or empty path with QwcException before the strategy is consulted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces;

namespace APIConnectorEngine
{
	public class PathPermissionChecker : IPathPermissionChecker
	{
		private readonly IPathChecker _pathChecker = new AllowNonePathChecker();
		
		public PathPermissionChecker(IEnumerable<string> whiteListedPaths)
		{
			if (whiteListedPaths == null)
			{
				whiteListedPaths = new string [] {};
			}

			if (whiteListedPaths.Any())
			{
				// "*" means allow-all only as the sole entry. Next to other entries it is handed
				// to SimplePathChecker like any path.
				if (whiteListedPaths.Count() == 1 && whiteListedPaths.First() == "*")
				{
					_pathChecker = new AllowAllPathChecker();
					return;
				}

				_pathChecker = new SimplePathChecker(whiteListedPaths);
			}
		}

		public void ThrowExceptionIfAccessNotAllowed(string path)
		{
			if (!AllowedAccess(path))
			{
				throw new Exception("Access to path " + path + " is denied. This can be changed using the FileSystemAccessAllowedPaths setting in deploy.config");
			}
		}
		
		public bool AllowedAccess(string path)
		{
			if (String.IsNullOrEmpty(path))
				throw new QwcException("Attempting to check access permission for null or empty path.");

			return _pathChecker.Allow(path);
		}
	}

	class AllowNonePathChecker : IPathChecker
	{
		public bool Allow(string path)
		{
			return false;
		}
	}

	class AllowAllPathChecker : IPathChecker
	{
		public bool Allow(string path)
		{
			return true;
		}
	}

	public class SimplePathChecker : IPathChecker
	{
		public SimplePathChecker(string whitelistedPath) :this(new List<string>(){whitelistedPath})
		{
		}

		private readonly List<string> _whitelistedFullNames = new List<string>();
		public SimplePathChecker(IEnumerable<string> whitelistedPaths)
		{
			foreach (var path in whitelistedPaths)
			{
				try
				{
					// Relative entries resolve against the current directory at construction. Trim
					// makes "C:\Data\" and "C:\Data" equal.
					var directoryInfo = new DirectoryInfo(path);
					_whitelistedFullNames.Add(Trim(directoryInfo.FullName));
				}
				catch (Exception e)
				{
					throw new QwcException("Error adding path '" + path + "' to whitelist (" + e.Message + ")");
				}
			}
		}
		
		public bool Allow(string path)
		{
			// Walks up from the path. For an entry C:\Data, the path C:\Data\in\a.txt tries
			// itself, then C:\Data\in, then C:\Data, which matches. Whole names are compared, so
			// C:\DataX never matches.
			foreach (var whitelistedFullName in _whitelistedFullNames)
			{
				try
				{
					var directoryInfo = new DirectoryInfo(path);
					while (directoryInfo != null)
					{
						if (string.Compare(whitelistedFullName, Trim(directoryInfo.FullName), CultureInfo.CurrentCulture, CompareOptions.OrdinalIgnoreCase) == 0)
							return true;

						directoryInfo = directoryInfo.Parent;
					}
				}
				catch (Exception)
				{
				}
			}

			return false;
		}

		private string Trim(string path)
		{
			// GetDirectoryName returns null for a root such as "C:\". Roots therefore keep their
			// separator on both sides of the comparison.
			if (Path.GetDirectoryName(path) != null)
			{
				path = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			}

			return path;
		}
	}
}
