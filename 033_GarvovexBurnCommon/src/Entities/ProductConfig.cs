namespace Garvovex.Burn.Common.Entities
{
    /// <summary>
    /// The product details under the name the newer configurations use; it holds the members of
    /// ProductConfiguration, so it goes wherever one is asked for.
    /// </summary>
    public class ProductConfig : ProductConfiguration
    {
    }
}
