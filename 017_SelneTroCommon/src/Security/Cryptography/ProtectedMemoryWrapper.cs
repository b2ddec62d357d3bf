/*
 * Wraps the static ProtectedMemory calls in an IProtectedMemory instance and adds in-place
 * zeroing. ProtectedMemory encrypts and decrypts the array in place and needs a length that is a
 * multiple of 16 bytes.
 */
using System;
using SystemMemory = System.Security.Cryptography.ProtectedMemory;

namespace SelneTro.Common.Security.Cryptography
{
    public class ProtectedMemoryWrapper : IProtectedMemory
    {
        public void Protect(byte[] userData, System.Security.Cryptography.MemoryProtectionScope scope)
        {
            SystemMemory.Protect(userData, scope);
        }

        public void Unprotect(byte[] encryptedData, System.Security.Cryptography.MemoryProtectionScope scope)
        {
            SystemMemory.Unprotect(encryptedData, scope);
        }

        /// <summary>
        /// The data stays decrypted only while the action runs. The finally block protects it again
        /// even when the action throws.
        /// </summary>
        public void SafeUnprotect(byte[] encryptedData, System.Security.Cryptography.MemoryProtectionScope scope, Action trustedAction)
        {
            Unprotect(encryptedData, scope);
            try
            {
                trustedAction();
            }
            finally
            {
                Protect(encryptedData, scope);
            }
        }

        /// <summary>
        /// Overwrites the array with zeros in place; its length stays the same.
        /// </summary>
        public void EraseMem(byte[] bytesInMem)
        {
            int i;
            for (i = 0; i < bytesInMem.Length; i++)
                bytesInMem[i] = 0;
        }
    }
}
