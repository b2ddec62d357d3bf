/*
 * Creates request contexts that all share one date-time provider and the response-duplication
 * setting chosen when the factory was built.
 */
namespace SelneTro.Common.Communication.Server
{
    internal class HttpListenerRequestContextFactory : IHttpListenerRequestContextFactory
    {
        private readonly IDateTimeProvider _dateTimeProvider;
        /// <summary>
        /// When true, each context it creates for a GET request becomes duplicatable.
        /// </summary>
        private readonly bool _useResponseDuplication;


        public HttpListenerRequestContextFactory(IDateTimeProvider dateTimeProvider, bool useResponseDuplication)
        {
            _dateTimeProvider = dateTimeProvider;
            _useResponseDuplication = useResponseDuplication;
        }

        public IHttpListenerRequestContext CreateContext(IHttpListenerContextWrapper context, string rawUrl, string connectionName, string connectionCategory)
        {
            return new HttpListenerRequestContext(_dateTimeProvider, _useResponseDuplication, context, context.Request.RawUrl, connectionName, connectionCategory);
        }
    }
}
