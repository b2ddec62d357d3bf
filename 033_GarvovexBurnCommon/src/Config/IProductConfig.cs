/*
 * A configuration that carries the shared product settings exposes them here.
 */
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    public interface IProductConfig
    {
        ProductConfig ProductConfig { get; set; }
    }
}
