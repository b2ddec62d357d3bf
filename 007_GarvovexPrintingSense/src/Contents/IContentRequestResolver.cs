/*
 * Runs one content request against a navigator, either synchronously or as a task. The navigator
 * type parameter is contravariant.
 */
using System.Threading.Tasks;
using Garvovex.Printing.Sense.Core;

namespace Garvovex.Printing.Sense.Contents
{
    public interface IContentRequestResolver<in TContentNavigator> where TContentNavigator : OfflineContentNavigator<TContentNavigator>
    {
        IContentResponse Execute(TContentNavigator contentNavigator);
        Task<IContentResponse> ExecuteAsync(TContentNavigator contentNavigator);
    }
}
