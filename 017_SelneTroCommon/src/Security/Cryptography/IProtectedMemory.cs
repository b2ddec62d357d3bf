/*
 * Protects and unprotects byte arrays under a MemoryProtectionScope, and erases memory. Each call
 * returns void, so it acts on the array it is given, and SafeUnprotect also takes an Action to
 * run.
 */
namespace SelneTro.Common.Security.Cryptography
{
    using System;
    using System.Security.Cryptography;

    public interface IProtectedMemory
    {
        void Protect(byte[] userData, MemoryProtectionScope scope);
        void Unprotect(byte[] encryptedData, MemoryProtectionScope scope);
        void SafeUnprotect(byte[] encryptedData, MemoryProtectionScope scope, Action trustedAction);
        void EraseMem(byte[] bytesInMem);
    }
}
