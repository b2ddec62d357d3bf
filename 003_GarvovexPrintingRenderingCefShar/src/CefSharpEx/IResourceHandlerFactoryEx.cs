using System;
using System.IO;
using CefSharp;

namespace Garvovex.Printing.Rendering.CefSharp.CefSharpEx
{
    /// <summary>
    /// Interface of ResourceHandlerFactoryEx.
    /// </summary>
    internal interface IResourceHandlerFactoryEx : IResourceHandlerFactory
    {
        /// <summary>
        /// Get resource handler for requests for the given url.
        /// </summary>
        /// <param name="url">Value of url to handle.</param>
        /// <param name="path">Value of path to handle.</param>
        void RegisterPath(string url, string path);

        /// <summary>
        /// Get resource handler for requests by building a stream with lambda with the given urlPrefix.
        /// </summary>
        /// <param name="urlPrefix">Value of url to handle.</param>
        /// <param name="lambda">Value to handle for given url prefix.</param>
        void RegisterLambda(string urlPrefix, Func<string, Stream> lambda);

        /// <summary>
        /// Get resource handler for requests to the given url.
        /// </summary>
        /// <param name="url">Value of url to handle.</param>
        /// <param name="handler">Value of resource to handle for given url.</param>
        void RegisterHandler(string url, ResourceHandler handler);

        /// <summary>
        /// Unregister resource handler for given url.
        /// </summary>
        /// <param name="url">Value of url to handle.</param>
        void UnregisterHandler(string url);
    }
}
