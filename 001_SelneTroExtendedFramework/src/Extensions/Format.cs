using System;

namespace SelneTro.ExtendedFramework.Extensions
{
  /// <summary>
  /// Utilities for formatting strings.
  /// </summary>
  public static class Format
  {
    /// <summary>
    /// Invariant ToString.
    /// </summary>
    /// <param name="str">String to be formatted.</param>
    /// <returns>Invariant culture formatted string.</returns>
    public static string AsInvariant(this IFormattable str)
    {
      // A null format selects the general format, for example 1234.5 becomes "1234.5" in every
      // culture.
      return str.WithCulture(System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Invariant ToString of an interpolated string, called as a plain method.
    /// </summary>
    public static string AsInvariant(FormattableString str)
    {
      return str.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Formats with the specified culture.
    /// </summary>
    /// <param name="str">String to be formatted.</param>
    /// <param name="formatProvider">Culture information.</param>
    /// <returns>Formatted string.</returns>
    public static string WithCulture(this IFormattable str, IFormatProvider formatProvider)
    {
      return str.ToString(null, formatProvider);
    }
  }

  /// <summary>
  /// An interpolated string used as a receiver (<c>$"...".AsInvariant()</c>) is already formatted
  /// when the call is made: it is returned as it is. Kept apart from Format so that
  /// Format.AsInvariant($"...") still formats invariantly.
  /// </summary>
  public static class StringFormat
  {
    public static string AsInvariant(this string str)
    {
      return str;
    }
  }
}
