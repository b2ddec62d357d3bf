/*
 * Lets a driver configure what one browser tab serves by forwarding each registration to the
 * wrapped tab: fixed content for a URL, a file or directory, a handler delegate for a URL prefix,
 * or a JavaScript object.
 */
using System;
using System.IO;
using Garvovex.Printing.Rendering.CefSharp.CefSharpEx;

namespace Garvovex.Printing.Rendering.CefSharp.Browser
{
    public class CefTabResourceContext : CefTabContext, IRenderBrowserResourceContext
    {
        /// <summary>
        /// Resolves to this class, so the logger is named after it.
        /// </summary>
        private static readonly Type DeclaringType = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;

        public CefTabResourceContext(CefTab tab, ICefSharpLoggerFactory logFactory)
            : base(tab, logFactory.GetLog(DeclaringType))
        {
        }

        void IRenderBrowserResourceContext.RegisterUrlResponseContent(Uri url, Stream stream)
        {
            // Copying into memory lets the caller dispose its stream once this returns, and
            // rewinding makes the handler read from the start. The MIME type comes from the URL's
            // extension, such as .css for /styles/site.css.
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            ms.Position = 0;
            Tab.RegisterHandler(url.ToString(),
                global::CefSharp.ResourceHandler.FromStream(ms, global::CefSharp.ResourceHandler.GetMimeType(Path.GetExtension(url.AbsoluteUri)))); 
        }

        TJavaScriptObjectType IRenderBrowserResourceContext.RegisterJavaScriptObject<TJavaScriptObjectType>(string objectName)
        {
            var jsObj = new TJavaScriptObjectType();
            Tab.RegisterJsObject(objectName, jsObj);
            return jsObj;
        }

        void IRenderBrowserResourceContext.RegisterUrlResponseFileOrDirectory(Uri url, string path)
        {
            Tab.RegisterPathHandler(url.ToString(), path);
        }

        void IRenderBrowserResourceContext.RegisterHandlerByLambda(string urlPrefix, Func<string, Stream> lambda)
        {
            Tab.RegisterHandlerByLambda(urlPrefix, lambda);
        }
    }
}
