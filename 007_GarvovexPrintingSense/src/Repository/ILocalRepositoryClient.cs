/*
 * Defines a client for the local repository that creates temporary content folders, fetches
 * printing settings and node configuration, downloads data, and registers or removes notification
 * endpoints.
 */
using System;
using SelneTro.Common.Communication.REST.Server;
using Garvovex.Printing.Sense.Domain.Model;

namespace Garvovex.Printing.Sense.Repository
{
  public interface ILocalRepositoryClient
  {
    TempContent CreateTempContentFolder(string fileName, User owner, ICallContext callContext);

    PrintingService FetchPrintingSettings();

    /// <summary>
    /// Results arrive through the success or exception callback rather than through a return value.
    /// </summary>
    void DownloadDataAsyncFromRepository(ICallContext callContext, string resourcePath, Action<byte[]> successCallback, Action<Exception> exceptionCallback);

    void DownloadDataAsyncFromBroker(string resourcePath, Action<byte[]> successCallback, Action<Exception> exceptionCallback);

    ServerNodeConfiguration FetchServerNodeCofiguration(Guid id);

    NotificationReturnValue RegisterNotificationEndpoint(string name, string callbackUri);

    void UnregisterNotificationHandle(string handle);
  }
}
