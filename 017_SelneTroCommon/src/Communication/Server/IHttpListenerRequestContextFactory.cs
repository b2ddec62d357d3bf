/*
 * Builds an internal request context from a listener context, raw URL, connection name and
 * category.
 */
namespace SelneTro.Common.Communication.Server
{
    internal interface IHttpListenerRequestContextFactory
    {
        IHttpListenerRequestContext CreateContext(IHttpListenerContextWrapper context, string rawUrl,
            string connectionName, string connectionCategory);
    }
}
