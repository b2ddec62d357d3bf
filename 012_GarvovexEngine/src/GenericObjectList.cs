/*
 * Obsolete abstract base whose protected constructor allows only subclass instantiation.
 */
namespace Garvovex.Engine
{
    [System.Obsolete("This class will be removed in future releases.")]
    public abstract class GenericObjectList
    {
        protected GenericObjectList()
        {
        }
    }
}
