using System.IO;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Source;

namespace Garvovex.Connectors.SDK.Common.Services
{
    /// <summary>A file source (a web storage provider): lists folders, tells of a file and downloads it.</summary>
    public interface IFileStorageProvider
    {
        DirectoryInformation GetDirectoryInfo(ICommandContext commandContext, ISourceConnection connection, string location, string id);
        FileInformation GetFileInfo(ICommandContext commandContext, ISourceConnection connection, string filePath);
        void DownloadFile(ICommandContext commandContext, ISourceConnection connection, string filePath, Stream destinationStream);
    }
}
