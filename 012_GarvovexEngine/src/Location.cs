/*
 * Wraps the JSON-RPC Location so its factories return this engine's ILocation, and the private
 * constructor makes FromUri or LocalDesktop the only way to create one.
 */
using System;
using System.Runtime.InteropServices;
using Garvovex.Engine.Communication;
using SelneTro.JsonRpc;

namespace Garvovex.Engine
{
    [ComVisible(true)]
    public class Location : SelneTro.JsonRpc.Location, ILocation
    {
        /// <summary>
        /// Targets the loopback address, then switches it to a direct personal-edition connection
        /// on the given port, 4848 by default.
        /// </summary>
        public new static ILocation LocalDesktop(int port = 4848)
        {
            ILocation instance = FromUri("http://127.0.0.1");
            ((SelneTro.JsonRpc.ILocation) instance).AsDirectConnectionToPersonalEdition(port);
            return instance;
        }

        public new static ILocation FromUri(Uri uri)
        {
            return new Location(uri);
        }

        public new static ILocation FromUri(string uri)
        {
            return FromUri(new Uri(uri));
        }

        private Location(Uri serverUri) : base(serverUri)
        {
        }
    }
}
