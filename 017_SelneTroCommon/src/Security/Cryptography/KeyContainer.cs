/*
 * Holds key material for encryption: either a cipher algorithm with its plain-text key, or a
 * certificate, depending on which constructor built it.
 */
using SelneTro.Communication.Security.Certificates;

namespace SelneTro.Common.Security.Cryptography
{
    public sealed class KeyContainer
    {
        internal ICipherAlgorithm Algorithm { get; private set; }

        internal byte[] PlainTextKey { get; private set; }

        internal IDotNetCert Cert { get; private set; }

        public KeyContainer()
        : 
            this(new CipherAlgorithm(CipherName.AES, CipherMode.SIC, CipherPadding.None, 256))
        {

        }

        public KeyContainer(ICipherAlgorithm algorithm)
        {
            Algorithm = algorithm;
        }

        /// <summary>
        /// When built from a certificate, Algorithm and PlainTextKey stay null until SetContents is
        /// called.
        /// </summary>
        public KeyContainer(IDotNetCert cert)
        {
            Cert = cert;
        }

        /// <summary>
        /// Replaces any algorithm given at construction.
        /// </summary>
        internal void SetContents(byte[] plainTextKey, ICipherAlgorithm algorithm)
        {
            Algorithm = algorithm;
            PlainTextKey = plainTextKey;
        }
    }
}
