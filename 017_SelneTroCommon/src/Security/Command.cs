/*
 * Two command identifiers; NETSH is zero and so the default.
 */
namespace SelneTro.Common.Security
{
	public enum Command
	{
		NETSH,
		CERT_UTIL
	}
}
