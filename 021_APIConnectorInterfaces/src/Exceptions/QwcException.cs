/*
 * Plain base exception type whose constructors pass message and inner exception straight to
 * Exception.
 */
using System;

namespace APIConnectorInterfaces.Exceptions
{
	public class QwcException : Exception {
		public QwcException() { }
		public QwcException(string message) : base(message) { }
		public QwcException(string message, Exception innerException) : base(message, innerException) { }
	}
}
