/*
 * Thrown by ConversionUtilities when an extension value does not parse to a DER octet string. It
 * carries the parsed ASN.1 object for inspection and, built through the parameterless
 * SafeSecureException constructor, uses the default exception message.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using Org.BouncyCastle.Asn1;

namespace SelneTro.Communication.Security.Exceptions
{
    [Serializable]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    public class IllegalCertExtensionTypeException : SafeSecureException
    {
        public IllegalCertExtensionTypeException(Asn1Object extValue)
        {
            ExtValue = extValue;
        }

        protected IllegalCertExtensionTypeException(SerializationInfo info, StreamingContext streamingContext) : base(info, streamingContext)
        {
        }

        /// <summary>
        /// Set only by the public constructor; after deserialization it is null.
        /// </summary>
        public Asn1Object ExtValue { get; }

        
    }
}
