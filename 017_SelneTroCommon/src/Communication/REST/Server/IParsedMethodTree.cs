using System.Collections.Generic;
using SelneTro.Common.Communication.Server;

namespace SelneTro.Common.Communication.REST.Server
{
    /// <summary>
    /// Contains a tree of all methods that endpoints can handle
    /// </summary>
    public interface IParsedMethodTree
    {

        bool Locked { get; set; }
        IList<ParsedMethod> Methods { get; }
        int Count { get; }
        void Add(ParsedMethod parsedMethod);
        /// <summary>
        /// Returns a list rather than one method, so a single request can match several parsed
        /// methods. The root path is passed in to be taken off the URL before matching.
        /// </summary>
        IList<ParsedMethod> Lookup(IHttpListenerRequestWrapper request, string restServerRootPath);
        void Clear();
    }
}
