/*
 * Internal disposable contract that accepts recordings into a queue.
 */
using System;

namespace SelneTro.Common.Communication.Server
{
    internal interface IRecorder: IDisposable
    {
        void QueueRecording(IRecording recording);        
    }
}
