using System;
using System.Xml;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Sense.Helpers
{
    public class BootstrapperAppDataHelper : IBootstrapperAppDataHelper
    {
        private string _bootstrapperAppDataPath;

        public BootstrapperAppDataHelper(string bootstrapperAppDataPath)
        {
            _bootstrapperAppDataPath = bootstrapperAppDataPath;
        }

        /// <summary>
        /// Looking at the "bootstrapperApplicationData.xml" to get the number of bytes of the bundle
        /// We need to remove the .NET Framework installation size, because we don't extract it in ProgramData, and then we will never have enought space to install
        /// 
        /// Example:
        /// <WixPackageProperties Package="NetFx452Full" DisplayName=".NET Framework 4.5.2" Version="4.05209" InstallCondition="VersionNT OR Version4.5.2Resume" DetectCondition="NetFx45SP3Release &gt;= 379893" InstallSize="-1" InstalledSize="335119360" CacheSize="374900" DownloadSize="66047133" />
        /// 124121760(20M) / 414732256 (400M) / 418096296 (400M)
        /// </summary>
        public long GetPayloadSize()
        {
            // Any failure to read or parse the file, or a package node without the expected
            // attributes, yields 0 rather than an exception.
            try
            {
                XmlDocument document = new XmlDocument();
                // A null resolver stops the loader from fetching external entities or DTDs while
                // reading the file.
                document.XmlResolver = null;
                document.Load(_bootstrapperAppDataPath);

                XmlNamespaceManager namespaceManager = new XmlNamespaceManager(document.NameTable);
                // Package nodes live in the WiX bootstrapper application data namespace and are
                // found only with this prefix.
                namespaceManager.AddNamespace("bootstrap", "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData");

                XmlNodeList wixPackageNodeList = document.SelectNodes("//bootstrap:WixPackageProperties", namespaceManager);
                if (wixPackageNodeList == null)
                {
                    return 0;
                }

                // The sum is an int, so a payload whose installed sizes total more than about 2 GB
                // overflows; Convert.ToInt32 also throws on values past that range, and the catch
                // then returns 0.
                int totalSize = 0;
                foreach (XmlNode wixPackageNode in wixPackageNodeList)
                {
                    // Only the NetFx452Full package is skipped; every other package adds its
                    // InstalledSize.
                    if (!wixPackageNode.Attributes["Package"].Value.Equals("NetFx452Full"))
                    {
                        totalSize += Convert.ToInt32(wixPackageNode.Attributes["InstalledSize"].Value);
                    }
                }

                return totalSize;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
