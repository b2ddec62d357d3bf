/*
 * Exception that carries the offending certificate extension's ASN.1 value, stored once at
 * construction and exposed read-only through ExtValue.
 */
using System;
using System.Runtime.Serialization;
using Org.BouncyCastle.Asn1;

namespace SelneTro.Common.Security.Exceptions
{
    [Serializable]
    internal class IllegalCertExtensionTypeException : SafeSecureException
    {
        private readonly Asn1Object _extValue;

        /// <summary>
        /// No message reaches the base class, so Message holds the default Exception text and the
        /// value is available only through ExtValue.
        /// </summary>
        public IllegalCertExtensionTypeException(Asn1Object extValue) => _extValue = extValue;

        protected IllegalCertExtensionTypeException(SerializationInfo info, StreamingContext streamingContext) : base(info, streamingContext)
        {
        }

        public Asn1Object ExtValue => _extValue;
    }
}
