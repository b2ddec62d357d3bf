/*
 * Five certificate categories; Service is zero and so the default.
 */
namespace SelneTro.Common.Security.Certificates
{
	public enum CertType
	{
		Service,
		Client,
		Root,
		Old,
		Illegal
	}
}
