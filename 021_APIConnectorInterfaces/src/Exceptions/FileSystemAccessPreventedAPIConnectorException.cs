namespace APIConnectorInterfaces.Exceptions
{
	/// <summary>
	/// Indicates user input (eg via parameters) resulted in attempted access to the file system which is not allowed when running in SelneTro
	/// </summary>
	public class FileSystemAccessPreventedAPIConnectorException : APIConnectorException
	{
		/// <summary>
		/// Raised when parameters would cause access to the file system, which is not allowed in
		/// this mode.
		/// </summary>
		public FileSystemAccessPreventedAPIConnectorException(string message, object sender) : base(message, sender)
		{
		}
	}
}
