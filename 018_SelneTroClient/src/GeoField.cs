using Garvovex.Engine;
using System;

namespace SelneTro.Client
{
    /// <summary>GeoField. Provides access to field data </summary>
    [Obsolete("Use AppField")]
    public class GeoField : AppField, IGeoField
    {
        /// <summary>
        /// Only forwards the handle to AppField; this class adds no behaviour of its own.
        /// </summary>
        public GeoField(int handle) : base(handle)
        {

        }
    }
}
