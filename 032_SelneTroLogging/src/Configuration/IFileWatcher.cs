/*
 * Disposable watcher that raises Update and can be started and stopped.
 */
using System;

namespace SelneTro.Logging.Configuration
{
    public interface IFileWatcher : IDisposable
    {
        event EventHandler Update;
        void StopWatcher();
        void StartWatcher();
    }
}
