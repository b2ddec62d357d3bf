using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Permissions;
using SelneTro.Logging.Configuration.Filters;
using SelneTro.Logging.Utility;

namespace SelneTro.Logging.Configuration
{
    ///<summary>
    /// FileWatcher class to reload  UpdateLocalConfiguration when the 'LocalLogConfig.xml" is updated
    ///</summary>
    public class FileWatcher : IFileWatcher
    {
        private readonly FileSystemWatcher _watcher;
        private bool _disposed;

        /// <summary>
        /// This is checked once at construction. A directory created later is never watched, and
        /// _watcher stays null, so every use below is guarded by this flag.
        /// </summary>
        private readonly bool _pathExists;

        ///<summary>
        /// Constructor of FileWatcher
        ///</summary>
        ///<param name="parameters">filewatchers parameters, required for to initiate the FileWatcher</param>
        ///<param name="fileSystemUtil">util class to check the path exists</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public FileWatcher(FileWatcherParameters parameters, IFileSystemUtil fileSystemUtil)
        {
            ParameterUtility.CheckNotNull(parameters, "parameters");
            ParameterUtility.CheckNotNull(fileSystemUtil, "fileSystemUtil");
            _pathExists = fileSystemUtil.DirectoryExistsAndIsAvailable(parameters.Path);

            if (_pathExists)
            {
                // The Filter restricts events to the one config file name. Because LastAccess is
                // included, updates to the access time also raise Changed.
                _watcher = new FileSystemWatcher
                {
                    NotifyFilter =
                        NotifyFilters.FileName | NotifyFilters.LastWrite |
                        NotifyFilters.LastAccess | NotifyFilters.CreationTime,
                    Path = parameters.Path,
                    Filter = parameters.FileName
                };
            }
        }

        /// <summary>
        /// emits an update event when the watched file is updated
        /// </summary>
        public event EventHandler Update;

        /// <summary>
        /// Stops the filewatcher
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void StopWatcher()
        {
            // A watcher disposed already (its container disposes it before its owner under Mono's
            // FileSystemWatcher, which refuses any change after disposal) raises nothing more.
            if (_pathExists && !_disposed)
            {
                // Raising is disabled before the handlers are removed, so no new events start. An
                // event already being handled may still finish.
                _watcher.EnableRaisingEvents = false;
                _watcher.Changed -= OnChanged;
                _watcher.Created -= OnChanged;
                _watcher.Deleted -= OnChanged;
                _watcher.Renamed -= OnChanged;
            }
        }

        /// <summary>
        /// Initialises and starts the filewatcher
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void StartWatcher()
        {
            if (_pathExists)
            {
                // Handlers are attached before raising is enabled, so no early event is missed.
                // Starting twice would attach each handler twice and double every Update.
                _watcher.Changed += OnChanged;
                _watcher.Created += OnChanged;
                _watcher.Deleted += OnChanged;
                _watcher.Renamed += OnChanged;
                _watcher.EnableRaisingEvents = true;
            }
        }

        private void OnChanged(object source, FileSystemEventArgs e)
        {
            // Create, delete, change and rename all lead to the same Update. A deleted file
            // therefore also triggers a reload.
            switch (e.ChangeType)
            {
                case WatcherChangeTypes.Created:
                case WatcherChangeTypes.Deleted:
                case WatcherChangeTypes.Changed:
                case WatcherChangeTypes.Renamed:
                case WatcherChangeTypes.All:
                    OnUpdate();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(
                        "Uknown WatcherChangeType" + e.ChangeType);
            }
        }

        ///<summary>
        /// emits an update event
        ///</summary>
        public void OnUpdate()
        {
            // One save can raise several watcher events, so subscribers may see Update more than
            // once per edit.
            Update?.Invoke(this, new EventArgs());
        }

        #region IDisposable

        /// <summary>
        /// Cleans up managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor.
        /// <para>
        /// Note: Destruct is only added as a backup if user forgets to call Dispose()  but Dispose should always be called
        /// </para>
        /// </summary>
        ~FileWatcher()
        {
            Dispose(false);
        }

        /// <summary>
        /// Cleans up managed resources when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The watcher is disposed only on the Dispose path. The finalizer does not touch other
            // managed objects, which may already be finalized.
            if (disposing && _watcher != null)
            {
                _watcher.Dispose();
                _disposed = true;
            }
        }

        #endregion
    }
}
