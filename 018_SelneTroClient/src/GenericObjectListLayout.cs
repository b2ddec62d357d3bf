/*
 * An empty layout type, tied to GenericObjectListProperties by its attribute.
 */
namespace SelneTro.Client
{
    [Garvovex.Engine.LayoutFor(typeof(GenericObjectListProperties))]
    public class GenericObjectListLayout : Garvovex.Engine.GenericObjectLayout, IGenericObjectListLayout
    {
    }
}
