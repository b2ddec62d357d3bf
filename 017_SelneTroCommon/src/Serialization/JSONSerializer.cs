/*
 * Serializes objects to JSON and reads them back with Newtonsoft.Json, adding one shared UTC date
 * converter to every settings object the class builds itself. Value types are wrapped in an object
 * with a single "value" property on the way out, and unwrapped on the way in. The Serialize
 * overloads all end in the four-argument one, and most Deserialize overloads end in the
 * three-argument one. The IObjectCreator overload reads JSON into a fresh object and asks the
 * creator for a root object. If the root differs, it fills that root from the same JSON, and two
 * private converters rebuild or merge its generic lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.Serialization;

using SelneTro.Common.Communication.REST.Server;
using SelneTro.Common.Serialization.Converters;
using SelneTro.ExtendedFramework;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;


namespace SelneTro.Common.Serialization
{
	public class JSONSerializer : ISerializer
	{
	    /// <summary>
	    /// A single instance is shared by every settings object this class creates; the format
	    /// writes three-digit milliseconds, and K writes the offset, or Z for UTC values.
	    /// </summary>
	    private readonly UtcDateTimeConverter _dateTimeConverter;

		public JSONSerializer()
		{
			_dateTimeConverter = new UtcDateTimeConverter
			{
				DateTimeFormat = "yyyy'-'MM'-'dd'T'HH':'mm':'ss.fffK"
			};
		}

		public string Serialize<T>(object value)
		{
			return Serialize(value, typeof(T));
		}

		public string Serialize(object value)
		{
			// The runtime type is read from the value itself, so a null value fails here; the
			// typed overloads accept null.
			return Serialize(value, value.GetType());
		}

		public string Serialize(object value, Type type)
		{
			return Serialize(value, type, _defaultContractResolver);
		}

		public string Serialize(object value, JsonSerializerSettings serializerSettings)
		{
			return Serialize(value, value.GetType(), serializerSettings.ContractResolver, serializerSettings);
		}

		public string Serialize(object value, IContractResolver contractResolver)
		{
			return Serialize(value, value.GetType(), contractResolver);
		}

		public string Serialize(object value, Type type, IContractResolver contractResolver)
		{
			return Serialize(value, type, contractResolver, null);
		}

		public string Serialize(object value, Type type, IContractResolver contractResolver, JsonSerializerSettings serializerSettings)
		{
			// When the caller passes settings, their resolver is swapped in only for this call and
			// put back afterwards, so a shared settings object keeps its own resolver.
			IContractResolver contractResolverBefore = null;

			if (serializerSettings != null)
			{
				contractResolverBefore = serializerSettings.ContractResolver;
				serializerSettings.ContractResolver = contractResolver;
			}
			else
			{
				// Reference loops are written out rather than rejected.
				serializerSettings = new JsonSerializerSettings
				{
					ContractResolver = contractResolver,
					ReferenceLoopHandling = ReferenceLoopHandling.Serialize
				};
                serializerSettings.Converters.Add(_dateTimeConverter);
			}

			// Wrapping depends on the declared type, not the runtime one: Serialize<int>(5) writes
			// {"value":5}.
			var serialized = JsonConvert.SerializeObject(type.IsValueType ? new ValueTypeWrapper(value) : value,
				serializerSettings);
			serializerSettings.ContractResolver = contractResolverBefore;
			return serialized;
		}

		public T Deserialize<T>(string value)
		{
			return (T) Deserialize(value, typeof(T), (JsonSerializerSettings) null);
		}

		public T Deserialize<T>(string value, JsonSerializerSettings serializerSettings)
		{
			return (T) Deserialize(value, typeof(T), serializerSettings);
		}

		public object Deserialize(string value, Type type)
		{
			return Deserialize(value, type, (JsonSerializerSettings) null);
		}

		/// <summary>
		/// Settings passed in are used as given, without the date converter.
		/// </summary>
		public object Deserialize(string value, Type type, JsonSerializerSettings serializerSettings)
		{
			if (serializerSettings == null)
			{
				serializerSettings = new JsonSerializerSettings();
                serializerSettings.Converters.Add(_dateTimeConverter);
			}
			// A value type is read as the wrapper: {"value":5} gives a Value of 5 typed as object,
			// which becomes "5" and is then converted to the target type.
			var deserialized = JsonConvert.DeserializeObject(value, type.IsValueType ? typeof(ValueTypeWrapper) : type,
				serializerSettings);

			if (type.IsValueType == false)
				return deserialized;

			object deserializedValue;
			// The JSON must carry a non-null "value" here because ToString is called on it; the
			// result of TryConvertValue is not checked, and whatever it sets is returned.
			Converter.TryConvertValue(((ValueTypeWrapper)deserialized).Value.ToString(), type, out deserializedValue);
			return deserializedValue;
		}

		/// <summary>
		/// Fills the given instance in place and returns that same instance; properties the JSON
		/// leaves out keep their current values.
		/// </summary>
		public object Deserialize(string value, object defaultObject)
		{
            var jsonSerializerSettings = new JsonSerializerSettings();
            jsonSerializerSettings.Converters.Add(_dateTimeConverter);

            JsonConvert.PopulateObject(value, defaultObject, jsonSerializerSettings);

			return defaultObject;
		}

		[SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public object Deserialize(string value, Type type, IObjectCreator objectCreator)
		{
			if (type.IsValueType)
				throw new ArgumentException("Deserialize to existing object not supported for value types", "type");
			if (objectCreator == null)
				throw new ArgumentException("Deserialize to existing object requires an objectcreator", "objectCreator");
			if (objectCreator.ItemID == Guid.Empty)
				throw new ArgumentException("Deserialize to existing object requires non-empty guid", "objectCreator.ItemID");

            var serializerSettings = new JsonSerializerSettings();
		    serializerSettings.Converters.Add(_dateTimeConverter);
			// The ListConverter gets this same settings object, so its nested Populate and
			// Deserialize calls use these converters too.
			serializerSettings.Converters.Add(new ListConverter(type, objectCreator, serializerSettings));
			serializerSettings.Converters.Add(new ValueTypeListConverter(type, objectCreator));
			serializerSettings.ObjectCreationHandling = ObjectCreationHandling.Auto;

			var deserialized = JsonConvert.DeserializeObject(value, type, serializerSettings);
			// The first pass yields a detached object that GetRootObject can compare against, or
			// hand back as the root itself.
			var rootObject = objectCreator.GetRootObject(type, objectCreator.ItemID, deserialized);

			// This is a reference comparison; when the creator returns the fresh object, it is
			// returned without a second pass.
			if (rootObject != deserialized)
			{
				objectCreator.CheckConflicts(type, rootObject, deserialized);
				// The created date is read before populating and written back afterwards, so the
				// JSON cannot change it.
				var created = objectCreator.GetCreatedDate(rootObject);
				// On this pass the converters receive the root's current lists as existingValue,
				// which lets ListConverter match items by ID.
				JsonConvert.PopulateObject(value, rootObject, serializerSettings);
				objectCreator.SetCreatedDate(rootObject, created);
			}

			return rootObject;
		}

		private readonly static IContractResolver _defaultContractResolver = new DefaultContractResolver();

		/// <summary>
		/// This is true for a non-generic IDictionary, for IDictionary&lt;,&gt; itself, and for any
		/// type implementing it. An interface's GetInterfaces does not list the interface itself,
		/// which is why the second check exists.
		/// </summary>
		private static bool IsDictionary(Type type)
		{
			if (typeof(IDictionary).IsAssignableFrom(type))
				return true;
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IDictionary<,>))
				return true;
			foreach (var i in type.GetInterfaces())
			{
				if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>))
					return true;
			}
			return false;
		}

		#region Json helpers

		/// <summary>
		/// Because of DataContract, only the DataMember property is written, under the name
		/// "value".
		/// </summary>
		[DataContract]
		private class ValueTypeWrapper
		{
			public ValueTypeWrapper(object value)
			{
				Value = value;
			}

			[DataMember(Name = "value")]
			public object Value { get; private set; }
		}

		private class ValueTypeListConverter : CustomCreationConverter<IEnumerable>
		{
			private Type _rootType { get; set; }
			private Communication.REST.Server.IObjectCreator _objectCreator { get; set; }

			public ValueTypeListConverter(Type rootType, IObjectCreator objectCreator)
			{
				_rootType = rootType;
				_objectCreator = objectCreator;
			}

			public override bool CanConvert(Type objectType)
			{
				// This converter takes generic non-dictionary enumerables of value types. ListConverter
				// takes the other generic non-dictionary enumerables.
				if (typeof(IEnumerable).IsAssignableFrom(objectType) == false || objectType.IsGenericType == false || IsDictionary(objectType))
					return false;

				if (objectType.GetGenericArguments()[0].IsValueType == false)
					return false;

				return true;
			}

			/// <summary>
			/// Any existing list is discarded: a fresh List&lt;T&gt; is filled, so the JSON
			/// replaces the list instead of merging into it.
			/// </summary>
			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				existingValue = Create(objectType);
				return base.ReadJson(reader, objectType, existingValue, serializer);
			}

			public override IEnumerable Create(Type objectType)
			{
				DebugUtil.Assert(!objectType.IsGenericTypeDefinition && objectType.IsInterface);
				// The first generic argument is the element type; for IList<int> this builds a
				// List<int>, which the declared property type must accept.
				return (IEnumerable)Activator.CreateInstance(typeof(List<>).MakeGenericType(new[] { objectType.GetGenericArguments()[0] }));
			}
		}

		private class ListConverter : CustomCreationConverter<IEnumerable>
		{
			private Type _rootType { get; set; }
			private Communication.REST.Server.IObjectCreator _objectCreator { get; set; }
			private JsonSerializerSettings _settings { get; set; }

			public ListConverter(Type rootType, Communication.REST.Server.IObjectCreator objectCreator, JsonSerializerSettings settings)
			{
				_rootType = rootType;
				_objectCreator = objectCreator;
				_settings = settings;
			}

			public override bool CanConvert(Type objectType)
			{
				if (typeof(IEnumerable).IsAssignableFrom(objectType) == false || objectType.IsGenericType == false || IsDictionary(objectType))
					return false;

				if (objectType.GetGenericArguments()[0].IsValueType)
					return false;

				return true;
			}

			/// <summary>
			/// Merges by ID. Existing items are keyed by their Guid "ID" property; a null existing
			/// list counts as empty, and a duplicate ID throws in Add. The result is a new list in
			/// JSON order. For existing [A(id1), B(id2)] and JSON [{"id":id2}, {"name":"x"}], it
			/// returns [B filled from JSON, a new item], and A is dropped.
			/// </summary>
			private object ReadChildList<T>(IList<T> existing, JArray jarray, JsonSerializer serializer)
			{
				List<T> list = new List<T>();

				Dictionary<Guid, T> existingById = new Dictionary<Guid, T>();

				var prop = typeof(T).GetProperty("ID");

				foreach(T t in existing ?? new List<T>())
				{
					Guid id = (Guid)prop.GetValue(t, null);

					existingById.Add(id, t);
				}


				foreach (JToken jitem in jarray)
				{
					if (jitem["id"] != null)
					{
						Guid id;
						// An id that does not parse as a Guid string adds nothing to the list.
						if (Guid.TryParse((jitem["id"] as JValue).Value as string, out id) == false)
						{
							DebugUtil.Assert(false);
						}
						else
						{
							T t;
							if (existingById.TryGetValue(id, out t))
							{
								JsonConvert.PopulateObject(jitem.ToString(), t, _settings);
								list.Add(t);
							}
							else
							{
								DebugUtil.Assert(false);
								list.Add((T) JsonConvert.DeserializeObject(jitem.ToString(), typeof(T), _settings));
							}
						}
					}
					else
					{
						// Items without an id are read with the serializer that is already
						// running, so its converters apply to them.
						list.Add((T) jitem.ToObject(typeof(T), serializer));
					}
				}

				return list;
			}

	        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				// Element types that the creator's IsRef reports for this root are rebuilt fresh,
				// like value-type lists; all others are merged by ID.
				if (_objectCreator.IsRef(_rootType, objectType.GetGenericArguments()[0]))
				{
					existingValue = Create(objectType);
                    return base.ReadJson(reader, objectType, existingValue, serializer);
				}

				var jarray = JArray.Load(reader);

                // ReadChildList is generic, so reflection binds it to the element type;
                // existingValue must be null or an IList<T> for Invoke to accept it.
                var readChildList = this.GetType().GetMethod("ReadChildList", BindingFlags.NonPublic | BindingFlags.Instance);
			    var genericList = readChildList.MakeGenericMethod(new[] {objectType.GetGenericArguments()[0]});

                return genericList.Invoke(this, new object[] { existingValue, jarray, serializer });
			}

			public override IEnumerable Create(Type objectType)
			{
				return (IEnumerable) Activator.CreateInstance(typeof (List<>).MakeGenericType(new[] {objectType.GetGenericArguments()[0]}));
			}
		}

		#endregion
	}
}
