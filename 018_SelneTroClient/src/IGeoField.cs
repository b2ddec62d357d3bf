using Garvovex.Engine;
using System;

namespace SelneTro.Client
{
    /// <summary>
    /// The members of <see cref="GeoField"/>.
    /// </summary>
    public interface IGeoField : IAppField
    {
    }
}
