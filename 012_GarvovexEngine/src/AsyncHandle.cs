using System;

namespace Garvovex.Engine
{
	/// <summary>
	/// Identifies an asynchronous request.
	/// </summary>
	public class AsyncHandle
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AsyncHandle"/> class with a new unique identifier.
		/// </summary>
		public AsyncHandle() : this(Guid.NewGuid().ToString()) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="AsyncHandle"/> class with the given identifier.
		/// </summary>
		public AsyncHandle(string handle)
		{
			// The given string is stored unchecked, so the caller decides whether it is unique.
			Handle = handle;
		}

		/// <summary>
		/// Gets the identifier of the request.
		/// </summary>
		public string Handle { get; }
	}
}
