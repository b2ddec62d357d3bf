/*
 * Supplies only the local proxy address, parsed from the given string; reading the repository or
 * broker address throws NotSupportedException.
 */
using System;

namespace Garvovex.Printing.Sense.Repository 
{ 
    public class DesktopLocalNode : ILocalNode
    {
        public DesktopLocalNode(string proxyUrl)
        {
            // The Uri constructor throws on a null or malformed string, so a bad proxy setting
            // fails at construction.
            this.LocalProxy = new Uri(proxyUrl);
        }

        public Uri LocalProxy { get; private set; }

        public Uri LocalRepository
        {
            get { throw new NotSupportedException("Repository is not supported in desktop mode"); }
        }

        public Uri LocalBroker
        {
            get { throw new NotSupportedException("Repository is not supported in desktop mode"); }
        }

    } 
}
