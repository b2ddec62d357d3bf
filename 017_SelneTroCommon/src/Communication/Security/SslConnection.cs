/*
 * Three SSL modes for a connection; NoSsl is zero, so an unset value means NoSsl.
 */
namespace SelneTro.Common.Communication.Security
{
	public enum SslConnection
	{
		NoSsl,
		SslNoClientValidation,
		FullSsl
	}
}
