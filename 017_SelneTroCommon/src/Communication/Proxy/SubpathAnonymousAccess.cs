/*
 * A three-way setting for anonymous access on a subpath; Ok is zero and so the default.
 */
namespace SelneTro.Common.Communication.Proxy
{
	public enum SubpathAnonymousAccess
	{
		Ok,
		NotOk,
		DoNotForce
	}
}
