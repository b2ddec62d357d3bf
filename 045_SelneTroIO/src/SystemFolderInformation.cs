using System;
using System.Configuration;
using System.IO;

namespace SelneTro.IO
{
    /// <summary>
    /// The root is the SenseHome app setting, or Garvovex\Sense under CommonApplicationData when
    /// it is missing or empty; logs lie in its Log folder and the printing service's files in its
    /// Printing folder. Each folder is created when asked for.
    /// </summary>
    public class SystemFolderInformation : ISystemFolderInformation
    {
        private readonly IFileSystem _fileSystem;

        public SystemFolderInformation(IFileSystem fileSystem)
        {
            if (fileSystem == null) throw new ArgumentNullException(nameof(fileSystem));
            _fileSystem = fileSystem;
        }

        public string GetSystemRootFolder()
        {
            var root = ConfigurationManager.AppSettings["SenseHome"];
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Garvovex", "Sense");
            }
            return Ensure(root);
        }

        public string GetLogFolder()
        {
            return Ensure(Path.Combine(GetSystemRootFolder(), "Log"));
        }

        public string GetPrintingServiceFolder()
        {
            return Ensure(Path.Combine(GetSystemRootFolder(), "Printing"));
        }

        private static string Ensure(string folder)
        {
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
