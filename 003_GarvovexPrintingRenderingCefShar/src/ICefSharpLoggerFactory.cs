using System;

namespace Garvovex.Printing.Rendering.CefSharp 
{
    /// <summary>
    /// The CefSharp library will render a set of UI messages to stdout before starting which prohibits any use 
    /// of the stadout. Because of this a logger abstraction is provided for logging will which in its concrete 
    /// implementation define of whether logging will be synced or asyncronous and it can be based on stadout
    /// or file.
    /// </summary>
    public interface ICefSharpLoggerFactory
    {
        log4net.ILog GetLog(Type type);
    }
}
