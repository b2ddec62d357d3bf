using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using Headers = System.Collections.Generic.Dictionary<string, string>;

namespace Garvovex.Printing.Rendering
{
    /// <summary>
    /// This interface manages the loading and resource access of the underlying rendering engine.
    /// </summary>
    public interface IRenderBrowserResourceContext
    {
        /// <summary>
        /// Register a URL to a stream providing the response content.
        /// </summary>
        void RegisterUrlResponseContent(Uri url, Stream stream);

        /// <summary>
        /// Register a URL to a file or folder on disk.
        /// </summary>
        void RegisterUrlResponseFileOrDirectory(Uri url, string path);

        /// <summary>
        /// Register a JavaScript object with the given name and return a managed proxy handle to it.
        /// </summary>
        TJavaScriptObjectType RegisterJavaScriptObject<TJavaScriptObjectType>(string objectName)
            where TJavaScriptObjectType : MarshalByRefObject, new();

        /// <summary>
        /// Register the passed URL prefix with a dynamic handler providing the response stream.
        /// </summary>
        /// <param name="urlPrefix">the prefix of the URLs to handle</param>
        /// <param name="lambda">a function to handle the request</param>
        void RegisterHandlerByLambda(
            string urlPrefix,
            Func<string, Stream> lambda);
    }
}
