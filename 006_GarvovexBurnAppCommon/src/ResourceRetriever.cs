/*
 * Reads named strings and binary resources from a ResourceManager, exposing byte-array resources
 * as streams.
 */
using System.IO;
using System.Resources;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.App.Common
{
    public class ResourceRetriever: IResourceRetriever
    {
        private readonly ResourceManager _resourceHandler;

        public ResourceRetriever(ResourceManager resourceManager)
        {
            _resourceHandler = resourceManager;
        }

        public string GetString(string resource)
        {
            return _resourceHandler.GetString(resource);
        }

        public Stream GetStream(string resource)
        {
            // A missing resource, or one stored as anything other than a byte array, gives null.
            // Otherwise the returned stream wraps the resource's array.
            var resourceStream = _resourceHandler.GetObject(resource) as byte[];
            if (resourceStream != null)
            {
                return new MemoryStream(resourceStream);
            }

            return null;
        }
    }
}
