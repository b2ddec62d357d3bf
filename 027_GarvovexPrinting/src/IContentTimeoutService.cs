using System;

namespace Garvovex.Printing
{
	/// <summary>
	/// Keeps track of requests registered for timeout. Once <see cref="IContentRequest.AbsoluteTimeout"/> has been exceeded, registered <see cref="IContentTimeoutHandler"/> will get a callback.<br/>
	/// </summary>
	public interface IContentTimeoutService
	{
		/// <summary>
		/// The request must have its absolute timeout set before registering.
		/// </summary>
		void RegisterTimeout(IContentRequest request, IContentTimeoutHandler responseHandler);
		/// <summary>
		/// Called when a response arrives, so no timeout follows an answered request.
		/// </summary>
		void RemoveTimeout(Guid requestId);
	}
}
