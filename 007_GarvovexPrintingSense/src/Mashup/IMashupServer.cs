/*
 * Defines a disposable rendering server that renders offline snapshots or online content to bytes,
 * reports queue time and keeps a reference count.
 */
using System;
using Garvovex.Printing.Sense.Logging;

namespace Garvovex.Printing.Sense.Mashup
{
  internal interface IMashupServer : IDisposable
  {
    byte[] RenderOfflineSnapshot(OfflineRenderParams renderParams, out int queueTime);

    byte[] RenderOnline(OnlineRenderParams renderParams, out int queueTime);

    string ProxyUrl();

    Guid Id();

    int IncrementReferenceCount();

    int DecrementReferenceCount();
  }
}
