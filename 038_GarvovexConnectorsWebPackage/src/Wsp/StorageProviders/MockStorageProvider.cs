/*
 * Serves folders and files from a local directory instead of a remote service. Each call resolves
 * the root again: the "MockStorageProviderContentPath" app setting when it names an existing
 * directory, otherwise Connectors\MockStorageProvider beside the executing assembly. Client
 * locations and file paths are combined with that root and rejected when they resolve outside it.
 * Directory listings report folder paths relative to the root.
 */
using System;
using System.Configuration;
using System.IO;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.WebPackage.QWC;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.WebPackage.Wsp.StorageProviders
{
	public class MockStorageProvider : StorageProviderBase
	{
		/// <summary>
		/// The last parameter is not read. A blank location lists the root itself; a location such
		/// as "..\other" resolves outside the root and raises DirectoryNotFoundException before
		/// anything is listed.
		/// </summary>
		public override DirectoryInformation GetDirectoryInfoEx(EngineCallContext engineCallContext, IConnectionProperties connectionProperties, string location, string idNotUsed)
		{
			var directoryInfo = new DirectoryInformation();
			var rootDirInfo = GetFileContentPath();
			var rootPath = rootDirInfo.FullName;
			if (!String.IsNullOrWhiteSpace(location))
			{
				rootDirInfo = new DirectoryInfo(Path.Combine(rootDirInfo.FullName, location));
				if (!IsWithinRoot(rootPath, rootDirInfo.FullName))
				{
					throw new DirectoryNotFoundException("The location does not exist for this mock storage: " + location);
				}
			}
			foreach (var dir in rootDirInfo.GetDirectories())
			{
				directoryInfo.Folders.Add(new FolderItemInfo(dir.Name, GetRelativePath(rootPath, dir.FullName)));
			}
			foreach (var file in rootDirInfo.GetFiles())
			{
				directoryInfo.Files.Add(new NamedItem(file.Name));
			}
			return directoryInfo;
		}

		public override FileInformation GetFileInfoEx(EngineCallContext engineCallContext, IConnectionProperties connectionProperties, string filePath)
		{
			// A new GUID is issued on each call, so two lookups of the same file get different
			// client IDs.
			var clientFileId = Guid.NewGuid().ToString();
			var rootDirInfo = GetFileContentPath();
			var fileInfo = GetLocalPath(rootDirInfo, filePath);
			return new FileInformation(clientFileId, fileInfo.Name, fileInfo.Length);
		}

		public override void DownloadFileEx(EngineCallContext engineCallContext, IConnectionProperties connectionProperties, string filePath, Stream destinationStream)
		{
			var rootDirInfo = GetFileContentPath();
			var fileInfo = GetLocalPath(rootDirInfo, filePath);
			// The whole file is read into memory and written in one call, using the length
			// reported by the FileInfo.
			destinationStream.Write(File.ReadAllBytes(fileInfo.FullName), 0, (int)fileInfo.Length);
		}

		private string GetSourceId(IConnectionProperties connectionProperties)
		{
			return QwcIntegratedHelpers.GetSourceId("File_DropboxConnector", connectionProperties);
		}

		private DirectoryInfo GetFileContentPath()
		{
			DirectoryInfo di = null;
			var locationForMockStorage = ConfigurationManager.AppSettings.Get("MockStorageProviderContentPath");
			// A blank or missing configured directory falls back without error; only a missing
			// fallback directory throws.
			if (String.IsNullOrWhiteSpace(locationForMockStorage) || !Directory.Exists(locationForMockStorage))
			{
				// Use local path if the directory does not exist
				var currentDirectory = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).Directory.FullName;
				var parentDirectory = Path.Combine(currentDirectory, "Connectors", "MockStorageProvider");
				di = new DirectoryInfo(parentDirectory);
			}
			else
			{
				// Use custom path in app.config, if the directory exists
				di = new DirectoryInfo(locationForMockStorage);
			}

			if (!di.Exists)
			{
				throw new DirectoryNotFoundException("The location for the storage provider does not exist:" + di.FullName);
			}

			return di;
		}

		/// <summary>
		/// Both paths go through GetFullPath and lose their trailing separators. The prefix must be
		/// the root plus a separator, so a sibling such as "C:\data2" does not pass for root
		/// "C:\data"; the comparison ignores case.
		/// </summary>
		private static bool IsWithinRoot(string rootPath, string fullPath)
		{
			var separators = new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
			var root = Path.GetFullPath(rootPath).TrimEnd(separators);
			var candidate = Path.GetFullPath(fullPath).TrimEnd(separators);
			return String.Equals(candidate, root, StringComparison.OrdinalIgnoreCase)
				|| candidate.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
		}

		private string GetRelativePath(string rootpath, string location)
		{
			// Takes everything in location past the root's length and prefixes a backslash, so
			// location must start with rootpath.
			return @"\" + location.Substring(rootpath.Length);
		}

		private FileInfo GetLocalPath(DirectoryInfo sourceFolderDirectoryInfo, string filePath)
		{
			// Leading backslashes are trimmed because Path.Combine returns a rooted second
			// argument unchanged, which would discard the root folder.
			var formattedPath = WspHelpers.FormatClientPath(filePath).TrimStart(@"\".ToCharArray());
			var fileInfo = new FileInfo(Path.Combine(sourceFolderDirectoryInfo.FullName, formattedPath));
			// A path resolving outside the root and a missing file both raise
			// FileNotFoundException.
			if (!IsWithinRoot(sourceFolderDirectoryInfo.FullName, fileInfo.FullName) || !fileInfo.Exists)
			{
				throw new FileNotFoundException("The file does not exist for this mock storage", fileInfo.FullName);
			}
			return fileInfo;
		}
	}
}
