/*
 * Describes a cipher choice by name, mode and padding, along with its strength in bits, block
 * size, confounder limit and whether it needs an initialization vector.
 */
namespace SelneTro.Common.Security.Cryptography
{
    public interface ICipherAlgorithm
    {
        CipherName Name { get; }

        CipherMode Mode { get; }

        CipherPadding Padding { get; }

        int BitStrength { get; }

        int BlockSize { get; }

        int ConfounderMaxLength { get; }

        bool NeedsInitializationVector { get; }
    }
}
