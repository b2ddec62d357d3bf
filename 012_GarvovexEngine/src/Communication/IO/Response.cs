using Newtonsoft.Json.Linq;

namespace Garvovex.Engine.Communication.IO
{
    /// <summary>
    /// An engine reply read through the connection it came on, so that engine objects in it are
    /// bound to that connection.
    /// </summary>
    public class Response : SelneTro.JsonRpc.Response
    {
        private readonly GarvovexConnection _connection;

        internal Response(SelneTro.JsonRpc.Response response, GarvovexConnection connection) : base(response.Value("$", token => (JObject)token))
        {
            _connection = connection;
        }

        /// <summary>
        /// The member of "result" with the given name, e.g. Result&lt;bool&gt;("qReturn").
        /// </summary>
        public new T Result<T>(string name)
        {
            return Result(name, _connection.Deserialize<T>);
        }

        /// <summary>
        /// The value at the given path of the reply, e.g. Value&lt;X&gt;("result").
        /// </summary>
        public T Value<T>(string name)
        {
            return Value(name, _connection.Deserialize<T>);
        }
    }
}
