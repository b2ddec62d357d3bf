/*
 * Abstract base for credentials; the protected constructor lets only derived types create
 * instances.
 */
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Entities
{
    public abstract class GenericCredential : IFetchable
    {
        protected GenericCredential()
        {
        }
    }
}
