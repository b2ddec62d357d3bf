/*
 * Internal disposable contract for handling a single queue item.
 */
using System;

namespace SelneTro.Common.Communication.Server
{
    internal interface IHttpConnectionQueueHandler: IDisposable
    {
        void HandleItem(IHttpConnectionQueueItem item);
    }
}
