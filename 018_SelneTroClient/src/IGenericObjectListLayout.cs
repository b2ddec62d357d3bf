using Garvovex.Engine;

namespace SelneTro.Client
{
    /// <summary>
    /// The members of <see cref="GenericObjectListLayout"/>.
    /// </summary>
    public interface IGenericObjectListLayout : IGenericObjectLayout
    {
    }
}
