using System;

namespace SelneTro.JsonRpc
{
    public class QcsLocation : Location, IQcsLocation
    {
        /// <summary>
        /// The constructor is protected, so only derived types can create instances.
        /// </summary>
        protected QcsLocation(Uri serverUri) : base(serverUri)
        {
        }
    }
}
