/*
 * Extends CefSharp's IRequestHandler so responses can be registered by URL as a file path, a
 * stream lambda keyed by URL prefix, or a ResourceHandler, and removed again.
 */
using System;
using System.IO;
using CefSharp;

namespace Garvovex.Printing.Rendering.CefSharp.CefSharpEx
{
    internal interface IRequestHandlerEx : IRequestHandler
    {
        void RegisterPath(string url, string path);
        void RegisterLambda(string urlPrefix, Func<string, Stream> lambda);
        void RegisterHandler(string url, ResourceHandler handler);
        void UnregisterHandler(string url);
    }
}
