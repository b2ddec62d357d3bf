/*
 * Defines a RepositoryException for failed persistence. It has the standard constructors plus one
 * that takes only an inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class PersistenceFailedException : RepositoryException
	{
		public PersistenceFailedException()
		{
		}

		public PersistenceFailedException(string message)
			: base(message)
		{
		}

		public PersistenceFailedException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Passes a null message, so Exception falls back to its default text naming the type.
		/// </summary>
		public PersistenceFailedException(Exception innerException)
			: base(null, innerException)
		{
		}

		protected PersistenceFailedException(SerializationInfo info, StreamingContext streamingContext)
			: base(info, streamingContext)
		{
		}
	}
}
