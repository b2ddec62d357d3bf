/*
 * Exception for failed type conversions, built on BackendException with localized messages and an
 * optional data object, that reports HTTP 400 Bad Request as its default status.
 */
using System;
using System.Linq.Expressions;
using System.Net;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class TypeConversionException : BackendException
	{
		public TypeConversionException()
		{
		}

		/// <summary>
		/// Wraps the plain string in a LocalizedResource whose lambda returns it unchanged, so
		/// plain and localized messages take the same constructor path.
		/// </summary>
		public TypeConversionException(string message) : this(new LocalizedResource(() => message))
		{
		}

		public TypeConversionException(string message, Exception innerException) : this(new LocalizedResource(() => message), innerException)
		{
		}

		/// <summary>
		/// dataObject defaults to null and is passed to the base along with the message.
		/// </summary>
		public TypeConversionException(Expression<Func<string>> localizedMessage, object dataObject = null) : base(localizedMessage, dataObject)
		{
		}

		public TypeConversionException(LocalizedResource localizedMessage, object dataObject = null) : base(localizedMessage, dataObject)
		{
		}

		public TypeConversionException(Expression<Func<string>> localizedMessage, Exception innerException, object dataObject = null) : base(localizedMessage, innerException, dataObject)
		{
		}

		public TypeConversionException(LocalizedResource localizedMessage, Exception innerException, object dataObject = null) : base(localizedMessage, innerException, dataObject)
		{
		}

		protected TypeConversionException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override HttpStatusCode DefaultStatusCode => HttpStatusCode.BadRequest;
	}
}
