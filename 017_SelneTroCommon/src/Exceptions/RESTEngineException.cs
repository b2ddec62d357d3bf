/*
 * Plain serializable exception with the standard constructors, signalling a failure in the REST
 * engine.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class RESTEngineException : Exception
	{
		public RESTEngineException() {}
		public RESTEngineException(string message) : base(message) {}
		public RESTEngineException(string message, Exception innerException) : base(message, innerException) {}
		protected RESTEngineException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
