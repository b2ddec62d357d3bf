/*
 * Defines a JSON-RPC 2.0 message made of a method and an optional parameter dictionary, serialized
 * with Json.NET. Subclasses call the one-argument constructor, which leaves Params null, and then
 * fill Params themselves.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace SelneTro.Communication.Communication.Proxy
{
    [DataContract(Name = "message")]
    public class ClientMessage
    {
        public ClientMessage(ClientMessageMethod method) : this(method, null) { }

        public ClientMessage(ClientMessageMethod method, IDictionary<string, object> parameters)
        {
            JsonRpcVersion = "2.0";
            Method = method;
            Params = parameters;
        }

        /// <summary>
        /// Json.NET honours these DataMember names and orders, so the JSON keys come out as
        /// jsonrpc, method and params.
        /// </summary>
        [DataMember(Order = 1, IsRequired = true, Name = "jsonrpc")]
        public string JsonRpcVersion { get; set; }
        [DataMember(Order = 2, IsRequired = true, Name = "method")]
        public ClientMessageMethod Method { get; set; }
        [DataMember(Order = 3, IsRequired = false, Name = "params")]
        public IDictionary<string, object> Params { get; set; }

        /// <summary>
        /// Recomputed on every access, so each read serializes the message again.
        /// </summary>
        public byte[] JsonBytes => Encoding.UTF8.GetBytes(ToJson());

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
