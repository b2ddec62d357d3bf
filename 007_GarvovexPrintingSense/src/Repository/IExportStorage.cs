/*
 * Defines a store of export results keyed by request id. It stores a stream with its metadata,
 * reads it back within a timeout and deletes it. It also fetches images, shapes and resources,
 * most of them through a call context.
 */
using System;
using System.IO;
using SelneTro.Common.Communication.REST.Server;
using Garvovex.Printing.Sense.Logging;

namespace Garvovex.Printing.Sense.Repository
{
  public interface IExportStorage
  {
    Stream GetStream(Guid requestId, int timeoutMsec, out ExportResultMetadata resultMetadata);

    string Store(ExportResultMetadata resultMetadata, ICallContext callContext, Stream stream);

    void Delete(Guid requestId);

    Stream GetImage(Guid requestId, ICallContext callContext, string url, string qUrl, int timeoutMsec, out ExportResultMetadata resultMetadata);

    Stream GetShape(Guid requestId, ICallContext callContext, string url, string dataPath, int timeoutMsec, out ExportResultMetadata resultMetadata);

    Stream GetResource(ICallContext callContext, string resourceUrl, int timeoutMsec);

    /// <summary>
    /// Unlike GetResource, this takes no call context.
    /// </summary>
    Stream GetBrokerResource(string resourceUrl, int timeoutMsec);

    string Ping();
  }
}
