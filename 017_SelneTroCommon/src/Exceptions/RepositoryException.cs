/*
 * Defines an abstract base for repository errors. Its constructors are protected, so only
 * subclasses such as EntityNotFoundException and PersistenceFailedException create instances. A
 * handler that catches this base type catches all of them.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public abstract class RepositoryException : Exception
	{
		protected RepositoryException()
		{
		}

		protected RepositoryException(string message)
			: base(message)
		{
		}

		protected RepositoryException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected RepositoryException(Exception innerException)
			: base(null, innerException)
		{
		}

		protected RepositoryException(SerializationInfo info, StreamingContext streamingContext)
			: base(info, streamingContext)
		{
		}
	}
}
