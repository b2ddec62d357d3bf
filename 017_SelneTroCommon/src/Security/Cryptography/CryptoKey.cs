using System;
using System.Reflection;
using System.Text;
using System.Security.Cryptography;
using System.Security;
using SelneTro.ExtendedFramework;
using SelneTro.Logging;
using SelneTro.Common.Logging;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;

namespace SelneTro.Common.Security.Cryptography
{
	/// <summary>
	/// Class representing a crypto key.
	/// 
	/// Overall approach:
	///     For each message, crypto key is used to encrypt and decrypt individually.
	///     Key is generated and/or set through constructor.
	///     Confounder prepended to ensure encrypted byte lengths are not equal. 
	///     A Checksum is also prepended to the bytes before encryption (and stripped and verified after decryption).
	///     
	///     As an optimization, the generated key is memory protected, and no intermediate decrypted data is
	///     ever exposed. Although protected memory is zeroed when freeing resources, there is
	///     unfortunately no sure method to ensure the plain text encryption key is not exposed
	///     through memory given the new array created. 
	///     
	/// </summary>
	[CLSCompliant(false)]
	public class CryptoKey : ICryptoKey
	{
		/// <summary>
		/// UTF-8 encoding is used for both Encrypt and Decrypt. Changing it would break strings
		/// that are already stored.
		/// </summary>
		public static readonly Encoding Encoding = new UTF8Encoding();
		private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;
		private const MemoryProtectionScope PROTECT_SCOPE = MemoryProtectionScope.SameProcess;

		protected readonly ICryptoSupport _cryptoSupport;
		protected readonly IProtectedMemory _protectedMemory;
		private readonly IQSLog _secretsLog;
		protected readonly SecureRandom _secureRandom;
		protected IBufferedCipher _cipher;
		protected byte[] _key;
		protected readonly object _lockObject = new object();
		protected bool Initialized { get; set; }
		public ICipherAlgorithm Algorithm { get; private set; }

		public CryptoKey(SecretsUtilities utils) : this(utils, new CipherAlgorithm())
		{
		}
        
		public CryptoKey(
			SecretsUtilities utils, 
            ICipherAlgorithm algorithm,
			byte[] plainTextKey = null)
		{
			_cryptoSupport = utils._cryptoSupport;
			_protectedMemory = utils._protectedMemory;
			_secretsLog = utils._logManager.GetLogger(Facility.qsys_security, _declaringType);
			_secureRandom = utils._secureRandom;
			Algorithm = algorithm;
			if (plainTextKey == null)
			{
				// With no key supplied, a fresh random key is generated. Such a key exists only in
				// this instance.
				Generate();
			}
			else
			{
				SetKey(plainTextKey);
			}
		}

		/// <summary>
		/// Generates the key.
		/// </summary>
		protected void Generate()
		{
			_secretsLog.WrapLog("generating secrets key", () =>
			{
				var plainTextKey = _cryptoSupport.GenerateKey(Algorithm);
				lock (_lockObject)
				{
					if (Initialized)
					{
						throw new InvalidOperationException("Not allowed to generate new key when secrets key is already initialized");
					}
					SetKey(plainTextKey);
				}
			});
		}

		#region Predefined key

		protected void SetKey(byte[] plainTextKey)
		{
			_secretsLog.WrapLog("setting crypto key", () =>
			{
				lock (_lockObject)
				{
					if (Initialized) { throw new InvalidOperationException("Not allowed to set the key when it is already initialized"); }
					// Rounded up to a multiple of 16 for protected memory. For example, a 24-byte
					// key is stored in 32 bytes, and KeyParameter later receives all 32, except for
					// DESEDE, whose engine takes only the first 24.
					var count = (int)Math.Ceiling((double)plainTextKey.Length / 16) * 16;
					count = (count == 0) ? 16 : count;
					_key = new byte[count];
					Array.Copy(plainTextKey, _key, plainTextKey.Length);
					_protectedMemory.Protect(_key, PROTECT_SCOPE);
					Initialized = true;
				}
				// The caller's plain key is erased after it has been copied, including keys that
				// were generated.
				_protectedMemory.EraseMem(plainTextKey);
			});
		}
		#endregion

		#region Encryption engine
		/// <summary> Encrypt a Password 
		/// Always encode bytes in order to prevent corrupt data
		/// </summary>
		public byte[] Encrypt(string plaintext)
		{
			if (plaintext == null) plaintext = string.Empty;

			return EncryptFromBytes(Encoding.GetBytes(plaintext));
		}

		public byte[] EncryptFromBytes(byte[] plainBytes)
		{
			_secretsLog.AppendTrace("Encrypting secret");

			if (plainBytes == null)
			{
				plainBytes = new byte[0];
			}
			else
			{
				// preventing confounder from modifying input for the caller
				plainBytes = (byte[])plainBytes.Clone();
			}

			byte[] initializationVector = null;
			byte[] encryptedBytes;

			if (Algorithm.Name == CipherName.None)
			{
				encryptedBytes = plainBytes;
			}
			else
			{
				// The confounder is added only for real ciphers. With None the bytes are stored as
				// given, with no checksum.
				plainBytes = AddConfounder(plainBytes);

				encryptedBytes = ProcessBytes(plainBytes, ref initializationVector, true);
			}

			// If the cipher is running in a mode requiring an initialization vector, prepend it to the encrypted data
			if (Algorithm.NeedsInitializationVector)
			{
				// Layout is one IV-length byte, then the IV, then the ciphertext. For AES this is
				// 1 + 16 + the ciphertext.
				return ConcatenateByteArrays(initializationVector, encryptedBytes, true);
			}
			return encryptedBytes;
		}

		public string Decrypt(byte[] bytes)
		{
			if (bytes == null) return String.Empty;

			var unencryptedBytes = DecryptToBytes(bytes);

			if ((unencryptedBytes == null) || (unencryptedBytes.Length == 0)) return String.Empty;

			return Encoding.GetString(unencryptedBytes);
		}

		public byte[] DecryptToBytes(byte[] bytes)
		{
			_secretsLog.AppendTrace("Decrypting secret");

			if (bytes == null) return new byte[0];

			// The .net ProtectedMemory class modifies the byte array user
			// should not noticed that. we need to clone it
			bytes = (byte[])bytes.Clone();

			byte[] initializationVector;
			byte[] encryptedBytes;

			if (Algorithm.NeedsInitializationVector)
			{
				// The first byte gives the IV length, which must match the layout written by
				// EncryptFromBytes. An empty array throws here.
				SplitByteArray(bytes, out initializationVector, out encryptedBytes, bytes[0], 1);
			}
			else
			{
				initializationVector = null;
				encryptedBytes = bytes;
			}

			byte[] overheadStrippedBytes;
			if (Algorithm.Name == CipherName.None)
			{
				overheadStrippedBytes = encryptedBytes;
			}
			else
			{
				var unencryptedBytes = ProcessBytes(encryptedBytes, ref initializationVector, false);

				overheadStrippedBytes = RemoveConfounder(unencryptedBytes);
			}

			return overheadStrippedBytes;
		}


		#endregion

		#region Encryption engine

		private void CreateCipher()
		{
			// Security provider are stateless
			if (_cipher == null)
				_cipher = _cryptoSupport.CreateSymmetricCipher(Algorithm);
		}

		/// <summary>
		/// DANGER! This method mutates initialzationVector!!
		/// </summary>
		private void InitiateCipher(bool encrypt, ref byte[] initializationVector)
		{
			ICipherParameters parameters = null;
			_protectedMemory.SafeUnprotect(_key, PROTECT_SCOPE, () =>
			{
				parameters = new KeyParameter(_key, 0, (Algorithm.Name == CipherName.DESEDE) ? Math.Min(_key.Length, 24) : _key.Length);
			});

			// only use IV if effectively used by config selected mode
			if (Algorithm.Mode != CipherMode.None && Algorithm.NeedsInitializationVector)
			{
				// during encryption, initialize vector with random bytes
				if (encrypt)
				{
					// Each encryption uses a fresh random IV of one block; the caller receives it
					// through ref so it can be stored in front of the ciphertext.
					initializationVector = new byte[_cipher.GetBlockSize()];
					_secureRandom.NextBytes(initializationVector); // generates the random bytes that make up the IV
				}
				// When decrypting, the IV read from the message is passed through as it is.
				parameters = new ParametersWithIV(parameters, initializationVector);
			}

			_cipher.Init(encrypt, parameters);
		}

		/// <summary>
		/// Combine two byte-arrays into a single byte-array and return the result, with optional length on second component
		/// </summary>
		public static byte[] ConcatenateByteArrays(byte[] first, byte[] second, bool insertLength = false)
		{
			first = first ?? new byte[0];
			second = second ?? new byte[0];
			var result = new byte[(insertLength ? 1 : 0) + first.Length + second.Length];
			if (insertLength)
			{
				// Convert.ToByte throws if the first array is longer than 255, so the length
				// prefix limits the IV to that size.
				result[0] = Convert.ToByte(first.Length);
			}
			first.CopyTo(result, (insertLength ? 1 : 0));
			second.CopyTo(result, (insertLength ? 1 : 0) + first.Length);
			return result;
		}

		/// <summary>
		/// Splits a byte array into two separate byte arrays.
		/// </summary>
		/// <param name="input">Input.</param>
		/// <param name="first">First.</param>
		/// <param name="second">Second.</param>
		public static void SplitByteArray(byte[] input, out byte[] first, out byte[] second, int firstLength, int startOfFirst = 0)
		{
			if(input == null)
				throw new ArgumentNullException("input");

			// Throws instead of reading past the end; a claimed length beyond the input means a
			// corrupt message.
			if (input.Length < firstLength + startOfFirst)
			{
				throw new ArgumentException("Input byte array shorter than expected");
			}
			var end = startOfFirst + firstLength;
			first = new byte[firstLength];
			for (int i = startOfFirst; i < end; i++)
			{
				first[i - startOfFirst] = input[i];
			}

			second = new byte[input.Length - end];
			for (int i = 0; i < second.Length; i++)
			{
				second[i] = input[end + i];
			}
		}

		/// <summary>
		/// Prepend a confounder of random length.
		/// </summary>
		/// <param name="plainBytes">Plain bytes.</param>
		public byte[] AddConfounder(byte[] plainBytes)
		{
			// The upper bound is exclusive, so AES gives a length of 8 to 15 random bytes. With
			// the 16 limit this stays below 256 and fits in one byte.
			var confounderLength = _secureRandom.Next(Algorithm.ConfounderMaxLength/2, Algorithm.ConfounderMaxLength);
			var result = new byte[1 + confounderLength + plainBytes.Length];
			result[0] = Convert.ToByte(confounderLength);
			_secureRandom.NextBytes(result, 1, confounderLength);
			plainBytes.CopyTo(result, 1 + confounderLength);
			return result;
		}

		/// <summary>
		/// Removes the confounder.
		/// </summary>
		/// <returns>The confounder.</returns>
		/// <param name="plainBytes">Plain bytes.</param>
		public byte[] RemoveConfounder(byte[] plainBytes)
		{
			byte[] confounder, unconfoundedBytes;
			// The confounder length comes from the first plaintext byte, so this must only run
			// after decryption and checksum removal.
			SplitByteArray(plainBytes, out confounder, out unconfoundedBytes, plainBytes[0], 1);
			return unconfoundedBytes;
		}

		/// <summary>
		/// Calculates the checksum and prepends to encrypted bytes.
		/// </summary>
		/// <returns>The and prepend checksum.</returns>
		/// <param name="input">Input.</param>
		public byte[] CalculateAndPrependChecksum(byte[] input)
		{
			return ConcatenateByteArrays(_cryptoSupport.CalculateChecksum(input), input);
		}

		/// <summary>
		/// Strips the and verify checksum.
		/// </summary>
		/// <returns>The and verify checksum.</returns>
		/// <param name="input">Input.</param>
		public byte[] StripAndVerifyChecksum(byte[] input)
		{
			byte[] signature, content;
			// Assumes the checksum comes first and is ChecksumLength bytes long, the layout that
			// CalculateAndPrependChecksum creates.
			SplitByteArray(input, out signature, out content, _cryptoSupport.ChecksumLength, 0);
			var checksum = _cryptoSupport.CalculateChecksum(content);
			if(signature.Length != checksum.Length)
			{
				throw new SecurityException("Checksum length error");
			}
			for (int i = 0; i < signature.Length; i++)
			{
				if (signature[i] != checksum[i])
				{
					throw new SecurityException("Checksum error");
				}
			}
			return content;
		}

        #endregion

        #region Encryption engine

        /// <summary>
        /// Encrypt/decrypt with additions
        /// </summary>
        private byte[] ProcessBytes(byte[] input, ref byte[] initializationVector, bool encrypt)
		{
			try
			{
				if (!Initialized) { throw new InvalidOperationException("Cannot " + (encrypt ? "en" : "de") + "crypt without the secrets key being initialized!"); }
				if (input == null) { input = new byte[0]; }

				byte[] output;
				lock (_lockObject)
				{
					CreateCipher();
					InitiateCipher(encrypt, ref initializationVector);

					if (encrypt)
					{
						// The checksum covers confounder plus data and is encrypted with them, so
						// tampering is caught when decrypting.
						input = CalculateAndPrependChecksum(input);
					}

					int outputSize = _cipher.GetOutputSize(input.Length);
					output = new byte[outputSize];
					int length = _cipher.ProcessBytes(input, 0, input.Length, output, 0);
					length += _cipher.DoFinal(output, length);

					if (length < outputSize)
					{
						byte[] temp = new byte[length];
						Array.Copy(output, temp, length);
						output = temp;
					}

					if (!encrypt) // strip and verify
					{
						// Verification runs after the last block; a wrong key or IV usually shows
						// up here as a SecurityException.
						output = StripAndVerifyChecksum(output);
					}
				}

				return output;
			}
			catch(Exception e)
			{
				_secretsLog.Error("When " + (encrypt ? "en" : "de") + "crypting secrets: ",e);
				// The exception is logged and then rethrown unchanged, so callers still see the
				// original type.
				throw;
			}
		}

		#endregion
	}
}
