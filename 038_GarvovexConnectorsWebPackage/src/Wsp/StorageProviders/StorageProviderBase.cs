/*
 * Adapts the command-level file storage interface to simpler abstract methods. Each public method
 * takes the engine call context from the command context and the connection properties from the
 * source connection, then calls the matching Ex method. Concrete providers only implement the
 * three Ex methods and never deal with command or connection objects.
 */
using System.IO;
using GarvovexView.Qvx.QvxLibrary;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;

namespace Garvovex.Connectors.WebPackage.Wsp.StorageProviders
{
    public abstract class StorageProviderBase : IFileStorageProvider
    {
        public DirectoryInformation GetDirectoryInfo(ICommandContext commandContext, ISourceConnection connection, string location, string id)
        {
            return GetDirectoryInfoEx(commandContext.EngineCallContext, connection.ConnectionProperties, location, id);
        }

        public FileInformation GetFileInfo(ICommandContext commandContext, ISourceConnection connection, string filePath)
        {
            return GetFileInfoEx(commandContext.EngineCallContext, connection.ConnectionProperties, filePath);
        }

        public void DownloadFile(ICommandContext commandContext, ISourceConnection connection, string filePath, Stream destinationStream)
        {
            DownloadFileEx(commandContext.EngineCallContext, connection.ConnectionProperties, filePath, destinationStream);
        }

        /// <summary>
        /// Implementations receive exactly what the public wrappers pass, so location, id and
        /// filePath reach them unchanged.
        /// </summary>
        public abstract DirectoryInformation GetDirectoryInfoEx(EngineCallContext engineCallContext, IConnectionProperties connection, string location, string id);
        public abstract FileInformation GetFileInfoEx(EngineCallContext engineCallContext, IConnectionProperties connection, string filePath);
        public abstract void DownloadFileEx(EngineCallContext engineCallContext, IConnectionProperties connection, string filePath, Stream destinationStream);
    }
}
