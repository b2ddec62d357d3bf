/*
 * Turns a BouncyCastle certificate and private key, plus an optional CA certificate, into a
 * DotNetCert. The key-based Create generates a password, packs everything into PKCS#12 bytes
 * protected by that password, then passes the bytes and the same password to the raw-bytes Create.
 * That method hands them to the injected constructor delegate. The store factory and the
 * constructor are injected, so callers choose how both objects are built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Prng;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;

namespace SelneTro.Communication.Security.Certificates
{
    public class DotNetCertFactory : IDotNetCertFactory
    {
        private readonly ISecureRandomUtil _randomUtil;
        /// <summary>
        /// Receives the PKCS#12 bytes, the password protecting them, and key-storage flags derived
        /// from the store location.
        /// </summary>
        private readonly Func<byte[], string, X509KeyStorageFlags, DotNetCert> _newCert;
        private readonly Func<Pkcs12StoreWrapper> _new12Store;

        public DotNetCertFactory(
            ISecureRandomUtil randomUtil,
            Func<byte[], string, X509KeyStorageFlags, DotNetCert> newCert,
            Func<Pkcs12StoreWrapper> new12Store)
        {
            if (randomUtil == null)
            {
                throw new ArgumentNullException(nameof(randomUtil));
            }

            if (newCert == null)
            {
                throw new ArgumentNullException(nameof(newCert));
            }

            if (new12Store == null)
            {
                throw new ArgumentNullException(nameof(new12Store));
            }

            _randomUtil = randomUtil;
            _newCert = newCert;
            _new12Store = new12Store;
        }

        public DotNetCert Create(
            BcCertificate bcCert,
            AsymmetricKeyParameter privateKey,
            StoreLocation storeLocation,
            BcCertificate optionalCaBcCert = null)
        {
            // A new password is made on each call; the same string must reach both serialization
            // and loading, or the PKCS#12 data cannot be decrypted.
            var password = _randomUtil.GeneratePwd();

            return Create(SerializeBcCert(bcCert, privateKey, password, optionalCaBcCert), storeLocation, password);
        }

        public DotNetCert Create(byte[] rawCert, StoreLocation storeLocation, string password)
        {
            return _newCert(rawCert, password, storeLocation.GetCorrectFlags());
        }

        private byte[] SerializeBcCert(
            BcCertificate bcCert,
            AsymmetricKeyParameter privateKey,
            string password,
            BcCertificate optionalCaBcCert)
        {
            Pkcs12StoreWrapper pkcs12Store = _new12Store();
            X509CertificateEntry certificateEntry = bcCert.NewCertificateEntry();
            // The first value of the subject DN is the alias for both the certificate entry and
            // the key entry, which ties the key to its certificate.
            var alias = bcCert.SubjectDn.GetValueList()[0].ToString();
            pkcs12Store.SetCertificateEntry(alias, certificateEntry);

            // The chain starts with the leaf certificate; when a CA certificate is given, it
            // follows as the second element.
            var chain = new List<X509CertificateEntry>
            {
                certificateEntry
            };
            if (optionalCaBcCert != null)
            {
                chain.Add(optionalCaBcCert.NewCertificateEntry());
            }

            pkcs12Store.SetKeyEntry(alias, new AsymmetricKeyEntry(privateKey), chain.ToArray());
            byte[] bytes;
            using (var ms = new MemoryStream())
            {
                // The store is encrypted with the generated password, and its randomness comes
                // from a SecureRandom backed by CryptoApiRandomGenerator.
                pkcs12Store.Save(ms, password.ToCharArray(), new SecureRandom(new CryptoApiRandomGenerator()));
                ms.Flush();
                bytes = ms.ToArray();
            }

            return bytes;
        }
    }
}
