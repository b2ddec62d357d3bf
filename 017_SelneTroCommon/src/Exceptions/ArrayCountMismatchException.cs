/*
 * Exception that can carry an expected and an actual count as integers; only the (expected,
 * actual) constructor sets them, and every other constructor leaves both at 0.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class ArrayCountMismatchException : Exception
	{
		public int Expected { get; private set; }

		public int Actual { get; private set; }

		public ArrayCountMismatchException()
		{
		}

		public ArrayCountMismatchException(int expected, int actual)
		{
			Expected = expected;
			Actual = actual;
		}

		public ArrayCountMismatchException(string message) : base(message)
		{
		}

		public ArrayCountMismatchException(string message, Exception innerException) : base(message, innerException)
		{
		}

		public ArrayCountMismatchException(Exception innerException) : base(null, innerException)
		{
		}

		protected ArrayCountMismatchException(SerializationInfo info, StreamingContext streamingContext) : base(info, streamingContext)
		{
		}

		/// <summary>
		/// Adds Expected and Actual to the serialized data after the base exception's fields, under
		/// their property names.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext streamingContext)
		{
			base.GetObjectData(info, streamingContext);

			info.AddValue(nameof(Expected), Expected);
			info.AddValue(nameof(Actual), Actual);
		}
	}
}
