/*
 * Wraps one parsed JSON-RPC message and reads values from it by JSON path. The Result and Return
 * methods prefix paths with "result." and "result.qReturn", then hand the selected token, possibly
 * null, to a caller-supplied deserializer. The async versions do the same with a deserializer that
 * returns a task. Id and IsError inspect top-level fields.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#endregion

namespace SelneTro.JsonRpc
{
    public class Response
    {
        internal JObject Json { get; }

        #region Errors

        /// <summary>
        /// Only presence counts; with errorWhenNoMatch false, SelectToken returns null instead of
        /// throwing when the field is absent.
        /// </summary>
        internal bool IsError => Json.SelectToken("error", false) != null;

        #endregion

        internal int Id
        {
            get
            {
                var entry = Json.SelectToken("id");
                // Returns -2 when the message has no id field; a non-integer id throws during
                // conversion.
                return entry == null ? -2 : entry.Value<int>();
            }
        }

        protected internal Response(JObject response)
        {
            Json = response;
        }

        #region Values

        /// <summary>
        /// The connection's inbound serializer, used by <see cref="Result{T}(string)"/>.
        /// </summary>
        internal JsonSerializer Serializer { get; set; }

        /// <summary>
        /// Lists only top-level property names, while ContainsKey accepts a path such as
        /// result.qReturn.
        /// </summary>
        internal IEnumerable<string> Keys => Json.Properties().Select(property => property.Name);

        internal bool ContainsKey(string name)
        {
            var value = Json.SelectToken(name);
            return value != null;
        }

        public T Value<T>(string name, Func<JToken, T> deserializer)
        {
            var value = Json.SelectToken(name);
            // A missing path yields a null token, which is passed on unchanged, so the
            // deserializer must handle null.
            return deserializer(value);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)")]
        public T Result<T>(string name, Func<JToken, T> deserializer)
        {
            return Value<T>(string.Format("result.{0}", name), deserializer);
        }

        public T Result<T>(string name)
        {
            // A missing token gives default(T); otherwise the assigned Serializer is used, or a
            // default serializer when none was set.
            return Result(name, token => token == null ? default(T) : token.ToObject<T>(Serializer ?? JsonSerializer.CreateDefault()));
        }

        public T Return<T>(Func<JToken, T> deserializer)
        {
            return Result("qReturn", deserializer);
        }

        public Task<T> ValueAsync<T>(string name, Func<JToken, Task<T>> deserializer)
        {
            var value = Json.SelectToken(name);
            return deserializer(value);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)")]
        public Task<T> ResultAsync<T>(string name, Func<JToken, Task<T>> deserializer)
        {
            return ValueAsync(string.Format("result.{0}", name), deserializer);
        }

        public Task<T> ReturnAsync<T>(Func<JToken, Task<T>> deserializer)
        {
            return ResultAsync("qReturn", deserializer);
        }
        #endregion

        public override string ToString()
        {
            // Produces compact single-line JSON with no converters.
            return ToString(Formatting.None, new JsonConverter[0]);
        }

        public virtual string ToString(Formatting formatting)
        {
            return ToString(formatting, new JsonConverter[0]);
        }

        public string ToString(Formatting formatting, JsonConverter[] converters)
        {
            return Json.ToString(formatting, converters);
        }
    }
}
