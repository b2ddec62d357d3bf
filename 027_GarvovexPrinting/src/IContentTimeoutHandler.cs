namespace Garvovex.Printing
{
	/// <summary>
	/// Hook for receiving timeout callbacks for some <see cref="IContentResponse"/>. When timing out an empty response should be sent.
	/// </summary>
	public interface IContentTimeoutHandler
	{
		/// <summary>
		/// Called once the request's absolute timeout has passed.
		/// </summary>
		void OnTimeout(IContentRequest request);
	}
}
