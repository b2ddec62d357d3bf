/*
 * Wraps one package name, set at construction, as the argument of an event.
 */
namespace Garvovex.Burn.Common.EventArg
{
    public class PackageNameEventArgs : System.EventArgs
    {
        public string PackageName { get; set; }

        public PackageNameEventArgs(string packageName)
        {
            PackageName = packageName;
        }
    }
}
