/*
 * A BackendException that carries a REST response. The response is exposed as the data object, so
 * a non-null response is serialized, as JSON through the base logic. The default status is 400
 * rather than 500, and the response is written to and read back from serialization data alongside
 * the base fields.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Net;
using System.Runtime.Serialization;
using SelneTro.Common.Communication.REST.Client;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	public class RESTClientException : BackendException
	{
		/// <summary>
		/// Builds an instance with no localized message, so Message and GetLocalizedMessage return
		/// null.
		/// </summary>
		public RESTClientException(RestResponse response)
			: this((LocalizedResource)null, null, response)
		{
		}

		public RESTClientException(Expression<Func<string>> localizedMessage, RestResponse response)
			: this(new LocalizedResource(localizedMessage), null, response)
		{
		}

		public RESTClientException(Expression<Func<string>> localizedMessage, Exception innerException, RestResponse response)
			: this(new LocalizedResource(localizedMessage), innerException, response)
		{
		}

		public RESTClientException(LocalizedResource localizedMessage, RestResponse response)
			: this(localizedMessage, null, response)
		{
		}

		/// <summary>
		/// The base receives a null data object because DataObject is overridden to return
		/// Response.
		/// </summary>
		public RESTClientException(LocalizedResource localizedMessage, Exception innerException, RestResponse response)
			: base(localizedMessage, innerException, null)
		{
			Response = response;
		}

		protected RESTClientException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// The base constructor has already read the same info.
			Response = (RestResponse) info?.GetValue("Response", typeof (RestResponse));
		}

		public RestResponse Response { get; }

		public override object DataObject
		{
			get { return Response; }
		}

		protected override HttpStatusCode DefaultStatusCode
		{
			get { return HttpStatusCode.BadRequest; }
		}

		/// <summary>
		/// Calls the base first so the base fields and the response are written into the same
		/// SerializationInfo.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("Response", Response);
		}
	}
}
