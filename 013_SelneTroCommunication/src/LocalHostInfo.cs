/*
 * Holds a hostname, with a shared Empty instance whose hostname is the empty string.
 */
namespace SelneTro.Communication
{
    public class LocalHostInfo
    {
        public LocalHostInfo(string hostname)
        {
            Hostname = hostname;
        }

        public string Hostname { get; private set; }

        public static LocalHostInfo Empty
        {
            get
            {
                return _empty;
            }
        }

        /// <summary>
        /// DnsHandler compares against Empty by reference, so only this instance counts as empty,
        /// not a new one built from an empty string.
        /// </summary>
        private static readonly LocalHostInfo _empty = new LocalHostInfo(string.Empty);
    }
}
