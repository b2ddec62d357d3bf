/*
 * Turns a BouncyCastle certificate and private key into a DotNetCert by packing them into a
 * password-protected PKCS#12 blob and loading it through the injected constructor delegate. The
 * first Create generates a random password, serializes the blob and hands it to the second Create,
 * which picks key-storage flags from the store location.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Crypto;

namespace SelneTro.Common.Security.Certificates
{
    /// <summary>
    /// Default implementation of the <see cref="IDotNetCertFactory"/>
    /// </summary>
    public class DotNetCertFactory : IDotNetCertFactory
    {
        private readonly ISecureRandomUtil _randomUtil;
        private readonly Func<byte[], string, X509KeyStorageFlags, DotNetCert> _newCert;
        private readonly Func<Pkcs12StoreWrapper> _new12Store;

        public DotNetCertFactory(ISecureRandomUtil randomUtil, Func<byte[], string, X509KeyStorageFlags, DotNetCert> newCert, Func<Pkcs12StoreWrapper> new12Store)
        {
            if(null == randomUtil)
                throw new ArgumentNullException("randomUtil");
            if (null == newCert)
                throw new ArgumentNullException("newCert");
            if (null == new12Store)
                throw new ArgumentNullException("new12Store");

            _randomUtil = randomUtil;
            _newCert = newCert;
            _new12Store = new12Store;
        }

        public DotNetCert Create(BcCertificate bcCert, AsymmetricKeyParameter privateKey, StoreLocation storeLocation, BcCertificate optionalCaBcCert = null)
        {
            // The same one-off password encrypts the blob and opens it again, and it is neither
            // returned nor stored.
            var password = _randomUtil.GeneratePwd();
            var rawCert = SerializeBcCert(bcCert, privateKey, password, optionalCaBcCert);

            return Create(rawCert, storeLocation, password);
        }

        public DotNetCert Create(byte[] rawCert, StoreLocation storeLocation, string password)
        {
            var keyStorage = X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable;
            // LocalMachine selects MachineKeySet and any other location selects UserKeySet, with
            // PersistKeySet and Exportable added in both cases. For example, CurrentUser gives
            // UserKeySet|PersistKeySet|Exportable.
            var keyStorageFlags = (storeLocation == StoreLocation.LocalMachine ? X509KeyStorageFlags.MachineKeySet : X509KeyStorageFlags.UserKeySet) | keyStorage;

            return _newCert(rawCert, password, keyStorageFlags);
        }

        private byte[] SerializeBcCert(BcCertificate bcCert, AsymmetricKeyParameter privateKey, string password, BcCertificate optionalCaBcCert)
        {
            var pkcs12Store = _new12Store();
            var certEntry = bcCert.NewCertificateEntry();
            // The alias is the first value in the subject DN. The certificate entry and key entry
            // share it, which ties the key to its certificate in the store, and an empty subject
            // DN would make the [0] index throw.
            var alias = bcCert.SubjectDn.GetValueList()[0].ToString();

            pkcs12Store.SetCertificateEntry(alias, certEntry);
            // The chain lists the certificate first, then the optional CA certificate.
            var certEntries = new List<Org.BouncyCastle.Pkcs.X509CertificateEntry> { certEntry };

            if (optionalCaBcCert != null)
                certEntries.Add(optionalCaBcCert.NewCertificateEntry());

            var keyEntry = new Org.BouncyCastle.Pkcs.AsymmetricKeyEntry(privateKey);
            pkcs12Store.SetKeyEntry(alias, keyEntry, certEntries.ToArray());

            byte[] rawCert;
            using (var memoryStream = new MemoryStream())
            {
                // Encrypts with the password and a fresh SecureRandom. ToArray copies the bytes
                // before the stream is disposed.
                pkcs12Store.Save(memoryStream, password.ToCharArray(), new Org.BouncyCastle.Security.SecureRandom(new Org.BouncyCastle.Crypto.Prng.CryptoApiRandomGenerator()));

                memoryStream.Flush();
                rawCert = memoryStream.ToArray();
            }

            return rawCert;
        }
    }
}
