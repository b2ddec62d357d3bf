/*
 * A BackendException whose default HTTP status is 403 Forbidden instead of 500. Its constructors
 * pass a localized message, an inner exception and a data object straight to the base. Because its
 * parameterless constructor is public, the type satisfies the new() constraint of
 * BackendException.Status<T>.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Net;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	public class SecurityException : BackendException
	{
		/// <summary>
		/// Leaves the message and data object null; the status falls back to Forbidden unless it is
		/// set.
		/// </summary>
		public SecurityException()
		{
		}

		public SecurityException(Expression<Func<string>> localizedMessage, object dataObject = null)
			: base(localizedMessage, dataObject)
		{
		}

		public SecurityException(LocalizedResource localizedMessage, object dataObject = null)
			: base(localizedMessage, dataObject)
		{

		}

		public SecurityException(Expression<Func<string>> localizedMessage, Exception innerException, object dataObject = null)
			: base(localizedMessage, innerException, dataObject)
		{

		}

		public SecurityException(LocalizedResource localizedMessage, Exception innerException, object dataObject = null)
			: base(localizedMessage, innerException, dataObject)
		{

		}

		protected SecurityException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected override HttpStatusCode DefaultStatusCode
		{
			get { return HttpStatusCode.Forbidden; }
		}
	}
}
