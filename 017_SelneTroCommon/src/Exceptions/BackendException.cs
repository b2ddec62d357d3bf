/*
 * Carries an HTTP status code, an optional localized message and an optional data object so that
 * server-side failures can be turned into a response body and content type. The status code is
 * resolved lazily from a virtual default that subclasses override, unless a factory or caller sets
 * it explicitly. AsResponse prefers a serialized data object and falls back to the localized
 * message, then to an empty string. The serializer is chosen from the content type, and that
 * content type in turn depends on whether the data object is worth serializing. Static factories
 * create instances preset to common HTTP statuses.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Runtime.Serialization;


namespace SelneTro.Common.Exceptions
{
	/// <summary>
	/// Constructors are protected, so outside the class instances come from the static factories or
	/// from subclasses.
	/// </summary>
	[Serializable]
	[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	public class BackendException : Exception
	{
		/// <summary>
		/// Stays null until StatusCode is first read or assigned, so a subclass's DefaultStatusCode
		/// is consulted at read time rather than during construction.
		/// </summary>
		private HttpStatusCode? _statusCode;
		protected readonly LocalizedResource _localizedResource;
		protected object _dataObject;

		/// <summary>
		/// Used by the Status factories, which then set StatusCode through an object initializer;
		/// such instances have no message and no data object.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors",
			Justification = "Want all contructors to be protected")]
		protected BackendException()
		{
		}

		protected BackendException(Expression<Func<string>> localizedMessage, object dataObject = null)
			: this(new LocalizedResource(localizedMessage), null, dataObject)
		{
		}

		protected BackendException(Expression<Func<string>> localizedMessage, Exception innerException, object dataObject = null)
			: this(new LocalizedResource(localizedMessage), innerException, dataObject)
		{
		}

		protected BackendException(LocalizedResource localizedMessage, object dataObject = null)
			: this(localizedMessage, null, dataObject)
		{
		}

		/// <summary>
		/// Passes a null message to Exception because Message is overridden to come from the
		/// localized resource.
		/// </summary>
		protected BackendException(LocalizedResource localizedMessage, Exception innerException, object dataObject = null)
			: base(null, innerException)
		{
			_localizedResource = localizedMessage;
			_dataObject = dataObject;
		}

		/// <summary>
		/// Restores the fields written by GetObjectData; assigning StatusCode here stops a
		/// deserialized instance from falling back to DefaultStatusCode.
		/// </summary>
		protected BackendException(SerializationInfo info, StreamingContext context) :base(info, context)
		{
			_localizedResource = (LocalizedResource) info.GetValue("_localizedResource", typeof (LocalizedResource));
			_dataObject = info.GetValue("_dataObject", typeof(object));
			StatusCode = (HttpStatusCode)info.GetInt32("StatusCode");
		}

		protected bool HasLocalizedResource { get { return _localizedResource != null; } }

		/// <summary>
		/// Always resolved with the invariant culture, and null when no localized resource was
		/// supplied.
		/// </summary>
		public override string Message
		{
			get { return GetLocalizedMessage(System.Globalization.CultureInfo.InvariantCulture); }
		}

		public virtual object DataObject
		{
			get { return _dataObject; }
		}

		protected virtual HttpStatusCode DefaultStatusCode
		{
			get { return HttpStatusCode.InternalServerError; }
		}

		public HttpStatusCode StatusCode
		{
			// The first read caches the default in the field, so a later change to
			// DefaultStatusCode has no effect on that instance; an explicit set overrides the
			// cached value.
			get { return (_statusCode ?? (_statusCode = DefaultStatusCode)).Value; }
			set { _statusCode = value; }
		}

		public virtual string ResponseContentType
		{
			// JSON only when ShouldSerializeDataObject holds; this also decides which serializer
			// Serialize picks.
			get
			{
				if (!ShouldSerializeDataObject)
				{
					return "text/html";
				}
				return "application/json";
			}
		}

		/// <summary>
		/// One camel-casing resolver shared by every instance and passed to whichever serializer is
		/// chosen.
		/// </summary>
		private static readonly Newtonsoft.Json.Serialization.IContractResolver _contractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver();

		protected virtual bool ShouldSerializeDataObject
		{
			get 
			{ 
				// Reads the virtual DataObject, so a subclass that overrides it, as
				// RESTClientException does, changes this outcome.
				if(DataObject != null)
				{
					var enumerableDataObject = DataObject as System.Collections.IEnumerable;
					// A non-enumerable object always qualifies, while an enumerable qualifies only
					// if it has at least one element, so an empty list gives false and the
					// response becomes text/html. A string is enumerable, so a non-empty string
					// qualifies.
					return enumerableDataObject == null || enumerableDataObject.Cast<object>().Any();
				}
				return false;
			}
		}

		public virtual bool IsLocalizable
		{
			// False when there is no localized resource.
			get { return _localizedResource?.IsLocalizable ?? false; }
		}

		/// <summary>
		/// StatusCode is read here, which caches the default if it was never set, and it is stored
		/// as an int.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("_localizedResource", _localizedResource);
			info.AddValue("_dataObject", _dataObject);
			info.AddValue("StatusCode", (int) StatusCode);
		}

		public virtual string GetLocalizedMessage(System.Globalization.CultureInfo cultureInfo)
		{
			return _localizedResource?.GetText(cultureInfo);
		}

		/// <summary>
		/// Example: a DataObject holding a list with two items is serialized as JSON. With an empty
		/// list, or when no serializer matches the content type, the localized message for the
		/// given culture is used instead, and an empty string is returned if there is none.
		/// </summary>
		public virtual string AsResponse(System.Globalization.CultureInfo cultureInfo = null)
		{
			var serializedDataObject = ShouldSerializeDataObject ? SerializeDataObject(cultureInfo) : null;
			return serializedDataObject ?? GetLocalizedMessage(cultureInfo) ?? string.Empty;
		}

		protected virtual string SerializeDataObject(System.Globalization.CultureInfo cultureInfo, Common.Serialization.ISerializer serializer = null)
		{
			return Serialize(DataObject, serializer);
		}

		protected virtual string SerializeMessage(System.Globalization.CultureInfo cultureInfo, Common.Serialization.ISerializer serializer = null)
		{
			var message = GetLocalizedMessage(cultureInfo);
			return message != null ? Serialize(message, serializer) : null;
		}

		/// <summary>
		/// Returns null when no serializer is registered for the current content type, which lets
		/// AsResponse fall back to the message.
		/// </summary>
		protected string Serialize(object obj, Common.Serialization.ISerializer serializer = null)
		{
			var selectedSerializer = serializer ?? Common.Serialization.ContentTypeSerializers.GetSerializerByContentType(ResponseContentType);

			if (selectedSerializer == null)
			{
				return null;
			}

			return selectedSerializer.Serialize(obj, _contractResolver);
		}

		public virtual void SetLogValues(Common.Communication.Server.IHttpListenerResponseWrapper httpResponse)
		{
			// Should be overridden in derived classes
		}

		/// <summary>
		/// The new() constraint requires a public parameterless constructor, such as the one
		/// SecurityException provides.
		/// </summary>
		public static TBackendException Status<TBackendException>(HttpStatusCode statusCode)
			where TBackendException : BackendException, new()
		{
			return new TBackendException { StatusCode = statusCode };
		}

		public static BackendException Status(HttpStatusCode statusCode)
		{
			return new BackendException { StatusCode = statusCode };
		}

		public static BackendException Status(HttpStatusCode statusCode, Expression<Func<string>> localizedMessage, Exception innerException = null)
		{
			return new BackendException(localizedMessage, innerException) { StatusCode = statusCode };
		}

		public static BackendException Status(HttpStatusCode statusCode, LocalizedResource localizedMessage, Exception innerException = null)
		{
			return new BackendException(localizedMessage, innerException) { StatusCode = statusCode };
		}

		public static BackendException NotImplemented()
		{
			return Status(HttpStatusCode.NotImplemented);
		}

		public static BackendException NotImplemented(Expression<Func<string>> localizedMessage, Exception innerException = null)
		{
			return Status(HttpStatusCode.NotImplemented, localizedMessage, innerException);
		}

		public static BackendException NotImplemented(LocalizedResource localizedMessage, Exception innerException = null)
		{
			return Status(HttpStatusCode.NotImplemented, localizedMessage, innerException);
		}

		public static BackendException BadRequest()
		{
			return Status(HttpStatusCode.BadRequest);
		}

		public static BackendException BadRequest(Expression<Func<string>> localizedMessage, Exception innerException = null)
		{
			return Status(HttpStatusCode.BadRequest, localizedMessage, innerException);
		}

		public static BackendException BadRequest(LocalizedResource localizedMessage, Exception innerException = null)
		{
			return Status(HttpStatusCode.BadRequest, localizedMessage, innerException);
		}

		public static BackendException NotFound()
		{
			return Status(HttpStatusCode.NotFound);
		}

		public static BackendException NotFound(Expression<Func<string>> localizedMessage, Exception innerException = null)
		{
			return Status(HttpStatusCode.NotFound, localizedMessage, innerException);
		}

		public static BackendException NotFound(LocalizedResource localizedMessage, Exception innerException = null)
		{
			return Status(HttpStatusCode.NotFound, localizedMessage, innerException);
		}

		public static BackendException Conflict()
		{
			return Status(HttpStatusCode.Conflict);
		}

		public static BackendException Conflict(Expression<Func<string>> localizedMessage, Exception innerException = null)
		{
			return Status(HttpStatusCode.Conflict, localizedMessage, innerException);
		}

		public static BackendException Conflict(LocalizedResource localizedMessage, Exception innerException = null)
		{
			return Status(HttpStatusCode.Conflict, localizedMessage, innerException);
		}

		public static BackendException InternalServerError()
		{
			return Status(HttpStatusCode.InternalServerError);
		}

		public static BackendException InternalServerError(Expression<Func<string>> localizedMessage, Exception innerException = null)
		{
			return Status(HttpStatusCode.InternalServerError, localizedMessage, innerException);
		}

		public static BackendException InternalServerError(LocalizedResource localizedMessage, Exception innerException = null)
		{
			return Status(HttpStatusCode.InternalServerError, localizedMessage, innerException);
		}

		/// <summary>
		/// 429 is the HTTP Too Many Requests status, cast from its integer value.
		/// </summary>
		public static BackendException TooManyRequests(Expression<Func<string>> localizedMessage, Exception innerException = null)
		{
			return Status((HttpStatusCode)429, localizedMessage, innerException);
		}

		public static BackendException Forbidden()
		{
			return Status(HttpStatusCode.Forbidden);
		}

		public static BackendException Forbidden(Expression<Func<string>> localizedMessage, Exception innerException = null)
		{
			return Status(HttpStatusCode.Forbidden, localizedMessage, innerException);
		}

		public static BackendException Forbidden(LocalizedResource localizedMessage, Exception innerException = null)
		{
			return Status(HttpStatusCode.Forbidden, localizedMessage, innerException);
		}

	}
}
