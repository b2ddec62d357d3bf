/*
 * Wraps a Bouncy Castle X509V3CertificateGenerator behind ICertGeneratorWrapper so that
 * certificate building can be replaced through the interface. Each setter forwards directly to one
 * generator instance, so settings accumulate in that instance across calls. Generate signs with
 * the given private key using whatever has been set by then.
 */
using System;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.X509;

namespace SelneTro.Common.Security.Certificates
{
	public class CertGeneratorWrapper : ICertGeneratorWrapper
	{
		/// <summary>
		/// Created once per wrapper, so every setter call on this wrapper shapes the same
		/// certificate.
		/// </summary>
		private readonly X509V3CertificateGenerator _certGen;

		public CertGeneratorWrapper()
		{
			_certGen = new X509V3CertificateGenerator();
		}

		/// <summary>
		/// Two overloads exist because the OID may come as a dotted string or as a
		/// DerObjectIdentifier; both go to the same generator.
		/// </summary>
		public void AddExtension(string oid, bool critical, Asn1Encodable extensionValue)
		{
			_certGen.AddExtension(oid, critical, extensionValue);
		}

		public void AddExtension(DerObjectIdentifier oid, bool critical, Asn1Encodable extensionValue)
		{
			_certGen.AddExtension(oid, critical, extensionValue);
		}

		public void SetSerialNumber(BigInteger serialNo)
		{
			_certGen.SetSerialNumber(serialNo);
		}

		public void SetSubjectDn(X509Name subject)
		{
			_certGen.SetSubjectDN(subject);
		}

		public void SetIssuerDn(X509Name issuer)
		{
			_certGen.SetIssuerDN(issuer);
		}

		public void SetNotAfter(DateTime date)
		{
			_certGen.SetNotAfter(date);
		}

		public void SetNotBefore(DateTime date)
		{
			_certGen.SetNotBefore(date);
		}

		public void SetSignatureAlgorithm(string signatureAlgorithm)
		{
			_certGen.SetSignatureAlgorithm(signatureAlgorithm);
		}

		public void SetPublicKey(AsymmetricKeyParameter publicKey)
		{
			_certGen.SetPublicKey(publicKey);
		}

		/// <summary>
		/// Signs with the supplied private key, which belongs to the issuing CA and not to the
		/// subject whose key was passed to SetPublicKey.
		/// </summary>
		public X509Certificate Generate(AsymmetricKeyParameter caPrivateKey)
		{
			return _certGen.Generate(caPrivateKey);
		}
	}
}
