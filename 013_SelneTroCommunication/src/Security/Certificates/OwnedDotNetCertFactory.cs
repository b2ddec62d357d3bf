/*
 * Produces owned certificates either from raw PKCS#12 bytes and a password or from a BouncyCastle
 * certificate and its private key. The second path packs the pair into an in-memory PKCS#12 blob
 * protected by a newly generated password. It then loads that blob with flags derived from the
 * store location, so that password never leaves the factory.
 */
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Prng;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace SelneTro.Communication.Security.Certificates
{
    public class OwnedDotNetCertFactory : IOwnedDotNetCertFactory
    {
        private readonly ISecureRandomUtil _randomUtil;
        private readonly Func<byte[], string, X509KeyStorageFlags, IOwnedDotNetCert> _newCert;
        private readonly Func<Pkcs12StoreWrapper> _new12Store;

        public OwnedDotNetCertFactory(ISecureRandomUtil randomUtil, Func<byte[], string, X509KeyStorageFlags, IOwnedDotNetCert> newCert, Func<Pkcs12StoreWrapper> new12Store)

        {
            if (randomUtil == null)
                throw new ArgumentNullException("randomUtil");
            if (newCert == null)
                throw new ArgumentNullException("newCert");
            if (new12Store == null)
                throw new ArgumentNullException("new12Store");
            _randomUtil = randomUtil;
            _newCert = newCert;
            _new12Store = new12Store;

        }
        public IOwnedDotNetCert Create(BcCertificate bcCert, AsymmetricKeyParameter privateKey, StoreLocation storeLocation)
        {
            var pwd = _randomUtil.GeneratePwd();
            // No CA certificate is passed, so the stored chain holds only the leaf certificate.
            return Create(SerializeBcCert(bcCert, privateKey, pwd, null), storeLocation, pwd);
        }

        public IOwnedDotNetCert Create(byte[] rawCert, StoreLocation storeLocation, string password)
        {
            return _newCert(rawCert, password, storeLocation.GetCorrectFlags());
        }

        private byte[] SerializeBcCert(BcCertificate bcCert, AsymmetricKeyParameter privateKey, string password, BcCertificate optionalCaBcCert)
        {
            var store = _new12Store();
            var certEntry = bcCert.NewCertificateEntry();
            // The alias is the first value in the subject DN, e.g. "node1" for "CN=node1,O=Org"; a
            // subject with no values makes this index throw.
            var alias = bcCert.SubjectDn.GetValueList()[0].ToString();
            store.SetCertificateEntry(alias, certEntry);
            var x509CertificateEntries = new List<X509CertificateEntry> { certEntry };
            if (optionalCaBcCert != null)
                x509CertificateEntries.Add(optionalCaBcCert.NewCertificateEntry());
            // The key entry reuses the same alias, pairing the private key with a chain that
            // starts at this certificate.
            store.SetKeyEntry(alias, new AsymmetricKeyEntry(privateKey), x509CertificateEntries.ToArray());
            byte[] certificate;
            using (var stream = new MemoryStream())
            {
                // The password must be non-null, since ToCharArray is called on it.
                store.Save(stream, password.ToCharArray(), new SecureRandom(new CryptoApiRandomGenerator()));
                stream.Flush();
                certificate = stream.ToArray();
            }
            return certificate;
        }
    }
}
