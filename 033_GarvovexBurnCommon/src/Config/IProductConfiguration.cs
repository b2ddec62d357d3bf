/*
 * Contract for types carrying a settable ProductConfiguration; IViewConfiguration reuses it.
 */
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    public interface IProductConfiguration
    {
        ProductConfiguration ProductConfiguration { get; set; }
    }
}
