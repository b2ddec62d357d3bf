namespace APIConnectorEngine
{
	/// <summary>
	/// Allows us to remove the dependency on the HttpListener for checking whether paths are allowed or not.
	/// </summary>
	public interface IPathChecker
	{
		/// <summary>
		/// Decides whether a request path may be served.
		/// </summary>
		bool Allow(string path);
	}
}
