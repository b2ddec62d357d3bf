/*
 * Publishes a process-wide static FileRolled event that carries the new file name.
 * OnFileRolledEvent raises it with a null sender and does nothing when there are no subscribers.
 */
using System;

namespace SelneTro.Logging.Wrappers
{
    public class RolledFileEventArgs : EventArgs
    {
        public string Filename { get; private set; }

        public RolledFileEventArgs(string filename)
        {
            Filename = filename;
        }
    }


    public class RolledFileEventWrapper
    {
        public static event EventHandler<RolledFileEventArgs> FileRolled;

        public static void OnFileRolledEvent(string newFilename)
        {
            var handler = FileRolled;
            if (handler != null)
            {
                handler(null, new RolledFileEventArgs(newFilename));
            }
        }
    }
}
