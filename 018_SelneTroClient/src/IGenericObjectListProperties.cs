using Garvovex.Engine;

namespace SelneTro.Client
{
    /// <summary>
    /// The members of <see cref="GenericObjectListProperties"/>: those of any generic object.
    /// </summary>
    public interface IGenericObjectListProperties : IGenericObjectProperties
    {
    }
}
