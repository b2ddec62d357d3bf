/*
 * Plain serializable exception with the standard constructor set, signalling that content was not
 * modified.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class ContentNotModifiedException : Exception
	{
		public ContentNotModifiedException()
		{
		}

		public ContentNotModifiedException(string message)
			: base(message)
		{
		}

		public ContentNotModifiedException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected ContentNotModifiedException(SerializationInfo info, StreamingContext streamingContext)
			: base(info, streamingContext)
		{
		}
	}
}
