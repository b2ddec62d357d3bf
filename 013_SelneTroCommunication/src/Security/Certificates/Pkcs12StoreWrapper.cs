/*
 * Wraps a BouncyCastle Pkcs12Store behind virtual methods, so a subclass can replace each call.
 * Every instance starts with its own empty store and keeps entries in memory until Save writes the
 * password-protected PKCS#12 data to the given stream.
 */
using System;
using System.IO;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Pkcs;

namespace SelneTro.Communication.Security.Certificates
{
    public class Pkcs12StoreWrapper
    {
        private readonly Pkcs12Store _store;

        public Pkcs12StoreWrapper()
        {
            _store = new Pkcs12Store();
        }
        public virtual void SetCertificateEntry(string alias, X509CertificateEntry certEntry)
        {
            _store.SetCertificateEntry(alias, certEntry);
        }
        public virtual void SetKeyEntry(string alias, AsymmetricKeyEntry keyEntry, X509CertificateEntry[] chain)
        {
            _store.SetKeyEntry(alias, keyEntry, chain);    
        }
        public virtual void Save(MemoryStream stream, Char[] password, SecureRandom random)
        {
            _store.Save(stream, password, random);
        }
    }
}
