/*
 * Provides a caching service on demand through a single Resolve call.
 */
using GarvovexView.Qvx.QvxLibrary.Services;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public interface ICachingServiceResolver
    {
        ICachingService Resolve();
    }
}
