using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SelneTro.ExtendedFramework.Extensions
{
  /// <summary>
  /// Extension methods for Strings.
  /// </summary>
  public static class StringExtensions
  {
    /// <summary>
    /// Determines if a string consists solely of letters and digits.
    /// </summary>
    /// <param name="str">The string to evaluate.</param>
    /// <returns>True if the string is not empty and consists of only letters and digits.</returns>
    public static bool IsAlphaNumeric(this string str)
    {
      // Letters and digits from any script count, not just ASCII; null and empty give false.
      return !string.IsNullOrEmpty(str) && str.ToCharArray().All(c => char.IsLetter(c) || char.IsDigit(c)); 
    }

    /// <summary>
    /// Removes all instances of the given characters from the string.
    /// </summary>
    /// <param name="str">The string from which to remove the invalid characters.</param>
    /// <param name="invalidCharacters">An enumeration of characters which should be removed from the string.</param>
    /// <returns>A new string with the characters removed.</returns>
    public static string RemoveInvalidCharacters(this string str, IEnumerable<char> invalidCharacters)
    {
      // Contains runs once for each character, so a HashSet argument keeps long inputs fast.
      return new string(str.Where(c => !invalidCharacters.Contains(c)).ToArray());
    }

    /// <summary>
    /// Determines whether [contains] [the specified value].
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="value">The value.</param>
    /// <param name="comp">The comp.</param>
    /// <returns>
    ///   <c>true</c> if [contains] [the specified value]; otherwise, <c>false</c>.
    /// </returns>
    public static bool Contains(this string source, string value, StringComparison comp)
    {
      // IndexOf of an empty value returns 0, so an empty value always counts as contained.
      return source.IndexOf(value, comp) >= 0;
    }

    /// <summary>
    /// Converts the string to UTF8 bytes.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <returns>String converted to UTF8 bytes.</returns>
    public static byte[] ToUTF8Bytes(this string source)
    {
      return Encoding.UTF8.GetBytes(source);
    }

    /// <summary>
    /// Creates the GUID.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>GUID generated from the value</returns>
    public static Guid CreateGuid(this string value)
    {
      using (SHA1 sha1 = SHA1.Create())
      {
        // The SHA-1 digest is 20 bytes; the first 16 form the Guid, so the same text always gives
        // the same Guid. No RFC version or variant bits are set.
        return new Guid(sha1.ComputeHash(Encoding.UTF8.GetBytes(value)).Take(16).ToArray());
      }
    }

    /// <summary>
    /// Creates a GUID from the hashed contents of the string. The string is hashed using a 
    /// cryptographic hash function and the GUID is created from the hashed value.
    /// </summary>
    /// <param name="value">GUID generated from the value.</param>
    /// <returns>The hashed GUID.</returns>
    public static string ToHashedGuid(this string value)
    {
      return SessionIdHashingUtil.Instance.ComputeHashedGuid(value);
    }
  }
}
