using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
    /// <summary>
    /// Base of the engine's structures. The members live in one JSON object, addressed by their
    /// engine names ("qInfo") or by paths ("/qHyperCubeDef/qDimensions"); a structure read from a
    /// parent shares the parent's JSON, so setting a member of it changes the parent too.
    /// </summary>
    [JsonConverter(typeof(AbstractStructureConverter))]
    public class AbstractStructure : IAbstractStructure
    {
        private JObject _data = new JObject();

        /// <summary>
        /// The serializer used to turn members into values; the connection hands in its own so that
        /// engine objects inside a structure are bound to that connection.
        /// </summary>
        internal JsonSerializer Serializer { get; set; }

        /// <summary>
        /// The connection the structure was read from, if any.
        /// </summary>
        [JsonIgnore]
        public Garvovex.Engine.Communication.GarvovexConnection Session => Serializer?.Context.Context as Garvovex.Engine.Communication.GarvovexConnection;

        internal JObject Data
        {
            get { return _data; }
            set { _data = value ?? new JObject(); }
        }

        internal static JsonSerializer DefaultSerializer { get; } = CreateSerializer();

        internal static JsonSerializer CreateSerializer()
        {
            var serializer = new JsonSerializer
            {
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                NullValueHandling = NullValueHandling.Ignore
            };
            serializer.Converters.Add(new StringEnumConverter());
            return serializer;
        }

        private JsonSerializer CurrentSerializer => Serializer ?? DefaultSerializer;

        private static string[] SplitPath(string path)
        {
            return (path ?? string.Empty).Split(new[] { '/', '.' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private JToken Find(string path)
        {
            JToken token = _data;
            foreach (var part in SplitPath(path))
            {
                if (token is JObject obj)
                {
                    token = obj[part];
                }
                else if (token is JArray array && int.TryParse(part, out var index) && index >= 0 && index < array.Count)
                {
                    token = array[index];
                }
                else
                {
                    return null;
                }
                if (token == null) return null;
            }
            return token;
        }

        public bool ContainsKey(string path)
        {
            var token = Find(path);
            return token != null && token.Type != JTokenType.Null;
        }

        public T Get<T>(string path)
        {
            return Get(path, default(T));
        }

        public T Get<T>(string path, T defaultValue)
        {
            var token = Find(path);
            if (token == null || token.Type == JTokenType.Null)
            {
                return defaultValue;
            }
            if (token is JObject obj && typeof(AbstractStructure).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract)
            {
                var structure = (AbstractStructure)Activator.CreateInstance(typeof(T), true);
                structure.Data = obj;
                structure.Serializer = Serializer;
                return (T)(object)structure;
            }
            return token.ToObject<T>(CurrentSerializer);
        }

        public void Set<T>(string path, T value)
        {
            var parts = SplitPath(path);
            if (parts.Length == 0) throw new ArgumentException("Empty path", nameof(path));
            JObject parent = _data;
            foreach (var part in parts.Take(parts.Length - 1))
            {
                var next = parent[part] as JObject;
                if (next == null)
                {
                    next = new JObject();
                    parent[part] = next;
                }
                parent = next;
            }
            var name = parts[parts.Length - 1];
            if (value == null)
            {
                parent.Remove(name);
                return;
            }
            var structure = value as AbstractStructure;
            parent[name] = structure != null ? (JToken)structure.Data : JToken.FromObject(value, CurrentSerializer);
            if (structure != null) structure.Serializer = structure.Serializer ?? Serializer;
        }

        public T CloneSubstructureAs<T>(string path) where T : AbstractStructure, new()
        {
            var token = Find(path) as JObject;
            if (token == null) return null;
            return new T { Data = (JObject)token.DeepClone(), Serializer = Serializer };
        }

        /// <summary>
        /// The same JSON read as another structure type; changes through either show in both.
        /// </summary>
        public T As<T>() where T : AbstractStructure, new()
        {
            return new T { Data = _data, Serializer = Serializer };
        }

        public T CloneAs<T>() where T : AbstractStructure, new()
        {
            return new T { Data = (JObject)_data.DeepClone(), Serializer = Serializer };
        }

        /// <summary>
        /// Every path that leads to a member, e.g. "/qInfo/qId"; with objectsOnly, only those that
        /// lead to an object, e.g. "/qHyperCubeDef".
        /// </summary>
        public IEnumerable<string> GetAllPropertyPaths(bool objectsOnly = false)
        {
            return _data.Descendants().OfType<JProperty>().Where(p => !objectsOnly || p.Value is JObject).Select(p => "/" + string.Join("/", p.AncestorsAndSelf().OfType<JProperty>().Reverse().Select(a => a.Name)));
        }

        public override string ToString()
        {
            return _data.ToString(Formatting.None);
        }
    }

    /// <summary>
    /// Writes a structure as its JSON and reads JSON into a structure without copying it.
    /// </summary>
    internal class AbstractStructureConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(AbstractStructure).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            var token = JToken.ReadFrom(reader);
            var structure = (AbstractStructure)Activator.CreateInstance(objectType, true);
            structure.Data = token as JObject ?? new JObject();
            structure.Serializer = serializer;
            return structure;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            ((AbstractStructure)value).Data.WriteTo(writer);
        }
    }
}
