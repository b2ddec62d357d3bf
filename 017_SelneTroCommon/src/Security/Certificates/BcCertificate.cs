/*
 * Wraps a BouncyCastle X509Certificate behind virtual members that expose its subject name and
 * public key, verify its signature against a given key, and build a PKCS#12 store entry for it.
 */
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.X509;

namespace SelneTro.Common.Security.Certificates
{
	public class BcCertificate
	{

		private readonly X509Certificate _bcCertificate;

		public BcCertificate(X509Certificate bcCertificate)
		{
			_bcCertificate = bcCertificate;
		}

		public virtual X509CertificateEntry NewCertificateEntry()
		{
			return new X509CertificateEntry(_bcCertificate);
		}

		public virtual X509Name SubjectDn
		{
			get { return _bcCertificate.SubjectDN; }
		}

		public virtual AsymmetricKeyParameter GetPublicKey()
		{
			return _bcCertificate.GetPublicKey();
		}

		public virtual void Verify(AsymmetricKeyParameter publicKey)
		{
			_bcCertificate.Verify(publicKey);
		}
	}
}
