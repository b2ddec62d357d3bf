/*
 * Holds one Google Drive entry, file or folder, as a mutable value type. The debugger shows its
 * folder flag, id and name.
 */
using System;
using System.Diagnostics;

namespace Garvovex.Connectors.WebPackage.Wsp.StorageProviders
{
    /// <summary>
    /// Google Drive Item.
    /// </summary>
    [DebuggerDisplay("IsFolder={IsFolder},Id={Id},Name={Name}")]
    public struct GDriveItem
    {
        public bool IsFolder;
        public String Id;
        public string Name;
        public long Size;
        public long LastUpdated;
    }
}
