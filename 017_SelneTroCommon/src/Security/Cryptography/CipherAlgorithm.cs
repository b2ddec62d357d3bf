/*
 * Describes one symmetric cipher choice, made of a name, a mode, a padding and a key bit strength,
 * built either from enum values or from text such as "AES-256/CBC/PKCS7". Both constructors set
 * the four core values first. SetDerivedProperties then fills in block size and confounder length,
 * and ValidProperties checks the combination, with a SafeSecureException carrying its message on
 * failure. The static constructor walks every combination of the three enums and the allowed bit
 * strengths, keeps those ValidProperties accepts, and exposes them as ValidSecretsKeySettings.
 * Equality and hashing use only the four core values, so that set holds each combination once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Text.RegularExpressions;
using SelneTro.Communication.Security.Exceptions;
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.Common.Security.Cryptography
{
	/// <summary>
	/// Specification of a symmetric key cipher algorithm, providing information on
	/// name, mode, padding, initialization vector requirement, and default bit strength.
	/// </summary>
	public class CipherAlgorithm : ICipherAlgorithm
	{
		#region static data

		public const CipherName DEFAULT_SYMMETRIC_CIPHER_NAME = CipherName.AES;
		public const CipherMode DEFAULT_SYMMETRIC_CIPHER_MODE = CipherMode.SIC;
		public const CipherPadding DEFAULT_SYMMETRIC_CIPHER_PADDING = CipherPadding.None;
		/// <summary>
		/// Used when parsed text gives no digits after the name, so "AES" and "AES/CBC/PKCS7" both
		/// yield 256.
		/// </summary>
		public const int DEFAULT_SYMMETRIC_BIT_STRENGTH = 256;
		/// <summary>
		/// Upper bound on the confounder length for None and RC4, and also the minimum block size
		/// ValidProperties demands for SIC mode.
		/// </summary>
		public const int DEFAULT_CONFOUNDER_MAXLENGTH = 16;

		#endregion

		#region Regular properties

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>The name.</value>
		public CipherName Name { get; private set; }

		/// <summary>
		/// Gets the mode.
		/// </summary>
		/// <value>The mode.</value>
		public CipherMode Mode { get; private set; }

		/// <summary>
		/// Gets the padding.
		/// </summary>
		/// <value>The padding.</value>
		public CipherPadding Padding { get; private set; }

		/// <summary>
		/// Gets the length of the symmetric key.
		/// </summary>
		/// <value>The length of the symmetric key.</value>
		public int BitStrength { get; private set; }
		#endregion

		#region Derived properties (i.e., not provided directly from constructor)

		/// <summary>
		/// Gets the size of the block for each supported cipher.
		/// </summary>
		/// <value>The size of the block.</value>
		public int BlockSize { get; private set; }
		/// <summary>
		/// Gets the length of the confounder.
		/// </summary>
		/// <value>The length of the confounder.</value>
		public int ConfounderMaxLength { get; private set; }

		/// <summary>
		/// Returns true if the this Cipher _Mode requires an initialization vector.
		/// </summary>
		public bool NeedsInitializationVector { get { return Mode != CipherMode.None; } }

		#endregion

		/// <summary>
		/// Matches case-insensitively; "3DES" and "DESEDE3" are aliases checked before the enum
		/// lookup, and any parse failure is rethrown as ArgumentException with the original as
		/// inner exception.
		/// </summary>
		public static CipherName ParseCipherName(string name)
		{
			if (name.Equals("3DES", StringComparison.OrdinalIgnoreCase) || name.Equals("DESEDE3", StringComparison.OrdinalIgnoreCase))
			{
				return CipherName.DESEDE;
			}
			try
			{
				return (CipherName)Enum.Parse(typeof(CipherName), name, true);
			}
			catch (Exception e)
			{
				throw new ArgumentException("Unsupported cipher name: " + name, e);
			}
		}

		public static CipherMode ParseCipherMode(string mode)
		{
			// "CTR" is accepted as another spelling of SIC.
			if (mode.Equals("CTR", StringComparison.OrdinalIgnoreCase))
			{
				return CipherMode.SIC;
			}
			try
			{
				return (CipherMode)Enum.Parse(typeof(CipherMode), mode, true);
			}
			catch (Exception e)
			{
				throw new ArgumentException("Unsupported cipher mode: " + mode, e);
			}
		}

		public static CipherPadding ParseCipherPadding(string padding)
		{
			// "PKCS5" is read as PKCS7.
			if (padding.Equals("PKCS5", StringComparison.OrdinalIgnoreCase))
			{
				return CipherPadding.PKCS7;
			}
			try
			{
				return (CipherPadding)Enum.Parse(typeof(CipherPadding), padding, true);
			}
			catch (Exception e)
			{
				throw new ArgumentException("Unsupported cipher padding: " + padding, e);
			}
		}
		
		public CipherAlgorithm(string algorithm)
		{
			// RC4 and DESEDE3 are tried first because the lazy \w+? would otherwise stop before
			// their trailing digit: "RC4128" would split into name "RC" and strength "4128",
			// whereas this pattern gives "RC4" and "128".
			var patternName            = new Regex(@"^((?i:RC4|DESEDE3)|\w+?)-?(\d*)$");
			// Same name and strength parts, then mode and padding after slashes, either of which
			// may be empty: "AES-128//" gives AES, 128, default mode SIC and padding None.
			var patternNameModePadding = new Regex(@"^((?i:RC4|DESEDE3)|\w+?)-?(\d*)/(\w*?)/(\w*?)$");
			string errorMessage;

			// "none" in any case selects the no-cipher setting with strength 0, the only strength
			// AllowedBitStrength permits for None.
			if (algorithm.Equals("none", StringComparison.OrdinalIgnoreCase))
			{
				Name = CipherName.None;
				Mode = CipherMode.None;
				Padding = CipherPadding.None;
				BitStrength = 0;
			}
			else if (patternNameModePadding.IsMatch(algorithm))
			{
				Match match = patternNameModePadding.Match(algorithm);
				Name = ParseCipherName(match.Groups[1].Value);
				BitStrength = (match.Groups[2].Value.Length > 0) ? Int32.Parse(match.Groups[2].Value, CultureInfo.CurrentCulture) : CipherAlgorithm.DEFAULT_SYMMETRIC_BIT_STRENGTH;
				Mode = (match.Groups[3].Value.Length > 0) ? ParseCipherMode(match.Groups[3].Value) : CipherAlgorithm.DEFAULT_SYMMETRIC_CIPHER_MODE;
				Padding = (match.Groups[4].Value.Length > 0) ? ParseCipherPadding(match.Groups[4].Value) : CipherPadding.None;
			}
			else if (patternName.IsMatch(algorithm))
			{
				Match match = patternName.Match(algorithm);
				Name = ParseCipherName(match.Groups[1].Value);
				BitStrength = (match.Groups[2].Value.Length > 0) ? Int32.Parse(match.Groups[2].Value, CultureInfo.CurrentCulture) : CipherAlgorithm.DEFAULT_SYMMETRIC_BIT_STRENGTH;
				// A bare name gets mode None for RC4, the only mode ValidProperties accepts for
				// it, and SIC otherwise; with padding None, "Blowfish-128" therefore fails
				// validation because SIC needs a 16-byte block.
				Mode = (Name == CipherName.RC4) ? CipherMode.None : CipherMode.SIC;
				Padding = CipherPadding.None;
			}
			// Must run after Name is set; it throws ArgumentException for names it does not list.
			SetDerivedProperties();
			if (!ValidProperties(Name, Mode, Padding, BitStrength, out errorMessage))
			{
				throw new SafeSecureException(errorMessage);
			}
		}

		public CipherAlgorithm(CipherName name = CipherName.AES, CipherMode mode = CipherMode.SIC, CipherPadding padding = CipherPadding.None, int bitStrength = CipherAlgorithm.DEFAULT_SYMMETRIC_BIT_STRENGTH)
		{
			Name = name;
			// Choosing None overrides any mode, padding and strength passed in, so the result is
			// the single setting ValidProperties accepts for None.
			if (Name == CipherName.None)
			{
				Mode = CipherMode.None;
				Padding = CipherPadding.None;
				BitStrength = 0;
			}
			else
			{
				Mode = mode;
				Padding = padding;
				BitStrength = bitStrength;
			}
			SetDerivedProperties();
			string errorMessage;
			if (!ValidProperties(Name, Mode, Padding, BitStrength, out errorMessage))
			{
				throw new SafeSecureException(errorMessage);
			}
		}

		/// <summary>
		/// Return the size of the block for the specified cipher.
		/// </summary>
		/// <returns>The block size.</returns>
		/// <param name="name">Name.</param>
		public static int GetBlockSize(CipherName name)
		{
			// Block size in bytes; 0 for None and RC4, which do not work in blocks.
			switch (name)
			{
				case CipherName.None:
				case CipherName.RC4:
					return 0;
				
				case CipherName.Blowfish:
				case CipherName.DESEDE:
				case CipherName.IDEA:
					return 8;
				case CipherName.AES:
				case CipherName.Twofish:
					return 16;
				default:
					throw new ArgumentException("Cipher " + name + " not recognised.");
			}
		}

		/// <summary>
		/// None and RC4 leave BlockSize at 0 and allow a confounder of up to
		/// DEFAULT_CONFOUNDER_MAXLENGTH bytes; block ciphers use their block size instead, 8 for
		/// Blowfish and 16 for AES.
		/// </summary>
		private void SetDerivedProperties()
		{
			switch (Name)
			{
				case CipherName.None:
				case CipherName.RC4:
					ConfounderMaxLength = DEFAULT_CONFOUNDER_MAXLENGTH;
					break;
				case CipherName.AES:
				case CipherName.Twofish:
				case CipherName.Blowfish:
				case CipherName.DESEDE:
				case CipherName.IDEA:
					// We use block size in order to ensure that the length of
					// the encrypted byte array is unclear (the confounder does
					// not increase the length of the encrypted bytes in the
					// case of block ciphers)
					BlockSize = GetBlockSize(Name);
					ConfounderMaxLength = BlockSize;
					break;
				default:
					throw new ArgumentException("Cipher " + Name + " not recognised.");
			}
		}

		#region Validating properties

		/// <summary>
		/// Overload without a message, used by the static constructor's enumeration.
		/// </summary>
		private static bool ValidProperties(CipherName name, CipherMode mode, CipherPadding padding, int bitStrength)
		{
			string errorMessage;
			return ValidProperties(name, mode, padding, bitStrength, out errorMessage);
		}

		/// <summary>
		/// Checks run in order and the first failure sets errorMessage and returns false: bit
		/// strength in the allowed list, then None and RC4 need mode and padding None, then mode
		/// None or CBC on a block cipher needs a padding, and SIC needs no padding and a block of
		/// at least 16 bytes. Modes the switch does not list pass. AES-256/CBC/None fails the third
		/// check; DESEDE-168/SIC/None fails the fourth, its block being 8 bytes.
		/// </summary>
		private static bool ValidProperties(CipherName name, CipherMode mode, CipherPadding padding, int bitStrength, out string errorMessage)
		{
			errorMessage = null;
			// AllowedBitStrength throws for a name it does not list, so such a name ends in
			// ArgumentException rather than a false result.
			var validLengths = AllowedBitStrength(name);
			if (!validLengths.Contains(bitStrength))
			{
				errorMessage = "Cipher name == '" + name + "' must have bit strength in the range: " + string.Join(", ", validLengths);
				return false;
			}
			var invalid = false;
			if (name == CipherName.None || name == CipherName.RC4)
			{
				if (mode != CipherMode.None || padding != CipherPadding.None)
				{
					invalid = true;
					errorMessage = "Cipher name == '" + name + "' must have mode and padding == 'None'";
				}
			}
			if (invalid)
			{
				return false;
			}
			switch (mode)
			{
				case CipherMode.None:
				case CipherMode.CBC:
					switch (name)
					{
						case CipherName.None:
						case CipherName.RC4:
							// okay
							break;
						default:
							if (padding == CipherPadding.None)
							{
								invalid = true;
								errorMessage = "Cipher mode == '" + mode + "' cannot have padding == 'None'";
							}
							break;
					}
					break;
				case CipherMode.SIC:
					if (padding != CipherPadding.None || GetBlockSize(name) < CipherAlgorithm.DEFAULT_CONFOUNDER_MAXLENGTH)
					{
						invalid = true;
						errorMessage = "Cipher mode == '" + mode + "' must have padding == 'None' and block size >= 16";
					}
					break;
			}
			if (invalid)
			{
				return false;
			}
			return true;
		}

		#endregion

		#region ValidSecretsKeySettings

		public static IEnumerable<ICipherAlgorithm> ValidSecretsKeySettings { get; private set; }

		/// <summary>
		/// Each accepted combination is built through the enum constructor, which validates it
		/// again; the HashSet depends on Equals and GetHashCode, and the set is assigned once
		/// during type initialization.
		/// </summary>
		static CipherAlgorithm()
		{
			var valids = new HashSet<ICipherAlgorithm>();
			foreach (var name in AllOf<CipherName>())
			{
				foreach (var mode in AllOf<CipherMode>())
				{
					foreach (var padding in AllOf<CipherPadding>())
					{
						foreach (var bitStrength in AllowedBitStrength(name))
						{
							if (ValidProperties(name, mode, padding, bitStrength))
							{
								valids.Add(new CipherAlgorithm(name, mode, padding, bitStrength));
							}
						}
					}
				}
			}
			ValidSecretsKeySettings = valids;
		}

		/// <summary>
		/// Key sizes in bits that each cipher name accepts; DESEDE allows only 168 and IDEA only
		/// 128.
		/// </summary>
		public static IEnumerable<int> AllowedBitStrength(CipherName name)
		{
			switch (name)
			{
				case CipherName.None:
					return new List<int> {0};
				case CipherName.AES:
				case CipherName.Twofish:
					return new List<int> {128, 192, 256};
				case CipherName.Blowfish:
					return new List<int> {128, 192, 256, 320, 384, 448};
				case CipherName.DESEDE:
					return new List<int> {168};
				case CipherName.IDEA:
					return new List<int> {128};
				case CipherName.RC4:
					return new List<int> {128, 192, 256, 384, 512};
				default:
					throw new ArgumentException("Cipher " + name + " not recognised.");
			}
		}

		/// <summary>
		/// Every declared value of enum T, in the order GetEnumValues returns them.
		/// </summary>
		private static IList<T> AllOf<T>()
		{
			return typeof(T).GetEnumValues().OfType<T>().ToList();
		}

		#endregion

		#region Equals, ToString, GetHashCode, Operators

		/// <summary>
		/// Produces the name-strength/mode/padding form that the string constructor's slash pattern
		/// reads back, such as "AES-256/SIC/None".
		/// </summary>
		public override string ToString()
		{
			return Name + "-" + BitStrength.AsInvariant() + "/" + Mode + "/" + Padding;
		}

		public bool Equals(CipherAlgorithm other)
		{
			if (ReferenceEquals(other, null)) return false;
			if (ReferenceEquals(this, other)) return true;

			// Block size and confounder length are left out because they follow from Name.
			return Equals(other.Name, Name) && Equals(other.Mode, Mode) && Equals(other.Padding, Padding) && other.BitStrength == BitStrength;
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Exact type check, so an instance of a derived class never equals a CipherAlgorithm.
			if (obj.GetType() != typeof(CipherAlgorithm)) return false;
			return Equals((CipherAlgorithm)obj);
		}

		public override int GetHashCode()
		{
			// unchecked lets the multiplications by 397 wrap on overflow rather than throw in a
			// checked build.
			unchecked
			{
				var result = Name.GetHashCode();
				result = (result * 397) ^ Mode.GetHashCode();
				result = (result * 397) ^ Padding.GetHashCode();
				result = (result * 397) ^ BitStrength;
				return result;
			}
		}

		/// <summary>
		/// The static object.Equals returns true for two nulls and false when only one is null;
		/// otherwise it calls the Equals(object) override.
		/// </summary>
		public static bool operator ==(CipherAlgorithm left, CipherAlgorithm right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(CipherAlgorithm left, CipherAlgorithm right)
		{
			return !Equals(left, right);
		}

		#endregion
	}
}
