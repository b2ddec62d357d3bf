using System;
using System.Security.Cryptography;
using System.Text;

namespace SelneTro.ExtendedFramework
{
    /// <summary>
    /// One process-wide instance; its settings are shared by all callers.
    /// </summary>
    public sealed class SessionIdHashingUtil
    {
        /// <summary>
        /// Lazy initialized SessionIdHashingUtil fields.
        /// </summary>
        private static readonly Lazy<SessionIdHashingUtil> _instance = new Lazy<SessionIdHashingUtil>(() => new SessionIdHashingUtil());

        /// <summary>
        /// Gets the singleton instance of the SessionIdHashingUtil.
        /// </summary>
        public static SessionIdHashingUtil Instance => _instance.Value;

        /// <summary>
        /// Gets the salt key used for hashing.
        /// </summary>
        public string SaltKey { get; private set; }

        /// <summary>
        /// Determines whether session ID hashing is enabled.
        /// </summary>
        public bool EnableSessionIdHashing { get; private set; }

        /// <summary>
        /// Private constructor to prevent instantiation of the SessionIdHashingUtil class.
        /// </summary>
        private SessionIdHashingUtil() { }

        /// <summary>
        /// Sets the hash salt key and hashing enabled flag.
        /// </summary>
        /// <param name="hashSaltKey">The salt key used for hashing.</param>
        /// <param name="enableSessionIdHash">Flag indicating whether hashing should be enabled.</param>
        public void SetHashSaltKeyAndHashingFlag(string hashSaltKey, bool enableSessionIdHash = true)
        {
            // Both properties are written separately without a lock, so a concurrent
            // ComputeHashedGuid can briefly see the new salt with the old flag.
            SaltKey = hashSaltKey;
            EnableSessionIdHashing = enableSessionIdHash;
        }

        /// <summary>
        /// Computes the hashed value of the session ID using the provided salt key.
        /// </summary>
        /// <param name="sessionId">The session ID to be hashed.</param>
        /// <returns>The hashed value of the session ID.</returns>
        /// <exception cref="ArgumentException">Thrown if SaltKey is null or empty.</exception>
        public string ComputeHashedGuid(string sessionId)
        {
            // With hashing disabled the input comes back unchanged, so the output is not always in
            // GUID form.
            if (!EnableSessionIdHashing)
                return sessionId;

            // Checked only when hashing is on, so an unset salt fails on first use instead of at
            // configuration.
            if (string.IsNullOrWhiteSpace(SaltKey))
                throw new ArgumentException("SaltKey cannot be null/empty");

            using (SHA256 sha256HashAlg = SHA256.Create())
            {
                // The salt goes first; a null sessionId concatenates as empty, giving the same
                // result as an empty session ID.
                var annotated = SaltKey + sessionId;
                var hash = sha256HashAlg.ComputeHash(Encoding.UTF8.GetBytes(annotated));
                byte[] prefixBytes = new byte[] { 192, 222 };
                byte[] guidBytes = new byte[16];
                Buffer.BlockCopy(prefixBytes, 0, guidBytes, 0, prefixBytes.Length);
                // Fills the remaining 14 bytes with the first 14 hash bytes, so 112 of the 256
                // hash bits are used.
                Buffer.BlockCopy(hash, 0, guidBytes, prefixBytes.Length, guidBytes.Length - prefixBytes.Length);
                // The Guid byte constructor reads the first three fields little-endian; reversing
                // them keeps the fixed prefix bytes first in the printed string.
                Array.Reverse(guidBytes, 0, 4);
                Array.Reverse(guidBytes, 4, 2);
                Array.Reverse(guidBytes, 6, 2);
                // The prefix makes every hashed ID start with the same fixed characters, so hashed
                // values stand apart from raw ones.
                Guid hashedGuid = new Guid(guidBytes);
                return hashedGuid.ToString();
            }
        }
    }
}
