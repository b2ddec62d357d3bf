/*
 * Registers fetch tasks under an identifier and later retrieves each result as T.
 */
using System.Threading.Tasks;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IAsyncFetchHelper
    {
        void AsyncFetch(string identifier, Task<IFetchable> fetchAction);
        T    GetFetchedItem<T>(string identifier);
    }
}
