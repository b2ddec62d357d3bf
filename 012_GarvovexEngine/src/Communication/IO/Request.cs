using System.Collections.Generic;

namespace Garvovex.Engine.Communication.IO
{
    /// <summary>
    /// A call of an engine method on the object with the given handle. Without parameter names the
    /// arguments go by position; with names they go as an object, each name paired with the
    /// argument at the same position, and null arguments are left out.
    /// </summary>
    public class Request : SelneTro.JsonRpc.Request
    {
        public Request(AsyncHandle asyncHandle, int handle, string method, IEnumerable<string> paramNames, params object[] args)
            : base(handle, method, args)
        {
            AsyncHandle = asyncHandle;
            _parameters = MakeParameters(paramNames, args);
        }

        private readonly object _parameters;

        public AsyncHandle AsyncHandle { get; }

        public override object Call => new Dictionary<string, object>
        {
            { "jsonrpc", "2.0" },
            { "id", Id },
            { "method", Method },
            { "handle", Handle },
            { "params", _parameters }
        };

        private static object MakeParameters(IEnumerable<string> paramNames, object[] args)
        {
            args = args ?? new object[0];
            if (paramNames == null)
            {
                return args;
            }
            var named = new Dictionary<string, object>();
            var index = 0;
            foreach (var name in paramNames)
            {
                if (index < args.Length && args[index] != null)
                {
                    named[name] = args[index];
                }
                index++;
            }
            return named;
        }
    }
}
