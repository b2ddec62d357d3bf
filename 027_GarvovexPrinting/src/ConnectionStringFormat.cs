namespace Garvovex.Printing
{
	/// <summary>
	/// Defines the format of a connection string being passed to report generation
	/// </summary>
	public enum ConnectionStringFormat
	{
		/// <summary>
		/// Connection string is in plain text
		/// </summary>
		Normal,

		/// <summary>
		/// Connection string is encrypted.
		/// </summary>
		Encrypted, 

		/// <summary>
		/// Connection string is masked for protection in logging. Should be unmasked before passed to report generation
		/// </summary>
		Masked
	}
}
