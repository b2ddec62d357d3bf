/*
 * Hands back the ICachingService supplied at construction. The parameterless constructor leaves
 * that field null, so Resolve throws a QwcException on every call unless the service was passed to
 * the other constructor.
 */
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using GarvovexView.Qvx.QvxLibrary.Services;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public class CachingServiceResolver : ICachingServiceResolver
    {
        private readonly ICachingService _cachingService;

        public CachingServiceResolver()
        {
        }

        public CachingServiceResolver(ICachingService cachingService)
        {
            _cachingService = cachingService;
        }

        public ICachingService Resolve()
        {
            if (_cachingService == null)
            {
                throw new QwcException("Could not resolve ICachingService - please check configuration.");
            }

            return _cachingService;
        }
    }
}
