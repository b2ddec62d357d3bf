/*
 * Generic flag operations on enum values, plus conversion to and from EnumMemberAttribute text.
 * The constraint only requires a struct, so each public method checks at run time that T is an
 * enum. The flag methods then find the underlying integral type and dispatch to a Box helper. That
 * helper unboxes both operands to that type and applies a bitwise lambda. The attribute
 * conversions use reflection over the enum's fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace SelneTro.ExtendedFramework.Extensions
{
   public static class EnumExtensions
   {
      /// <summary>
      /// Returns every declared member whose bits are all present in value, in Enum.GetValues
      /// order. A member with value zero always qualifies, since x &amp; 0 == 0. Example: with Read
      /// = 1 and Write = 2, value 3 yields Read and Write, plus any zero member.
      /// </summary>
      public static List<T> AsList<T>(this T value)
         where T : struct
      {
         if (!typeof(T).IsEnum)
         {
            throw new ArgumentException("The type parameter T must be an enum type");
         }

         return ((T[]) Enum.GetValues(typeof(T))).Cast<T>().Where(x => value.IsSet(x)).ToList();
      }

      [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "flags")]
      public static bool IsSet<T>(this T value, T flags)
         where T : struct
      {
         if (!typeof(T).IsEnum)
         {
            throw new ArgumentException("The type parameter T must be an enum type");
         }

         // Bitwise operators are not defined on a generic T, so the boxed enum is unboxed to its
         // underlying type, which the runtime permits. Each branch tests that every bit of flags
         // is present in value.
         var underlyingType = Enum.GetUnderlyingType(typeof(T));
         if (underlyingType == typeof(int))
         {
            return Box<int>(value, flags, (a, b) => (a & b) == b);
         }

         if (underlyingType == typeof(SByte))
         {
            return Box<sbyte>(value, flags, (a, b) => (a & b) == b);
         }

         if (underlyingType == typeof(byte))
         {
            return Box<byte>(value, flags, (a, b) => (a & b) == b);
         }


         if (underlyingType == typeof(short))
         {
            return Box<short>(value, flags, (a, b) => (a & b) == b);
         }

         if (underlyingType == typeof(ushort))
         {
            return Box<ushort>(value, flags, (a, b) => (a & b) == b);
         }

         if (underlyingType == typeof(uint))
         {
            return Box<uint>(value, flags, (a, b) => (a & b) == b);
         }

         if (underlyingType == typeof(long))
         {
            return Box<long>(value, flags, (a, b) => (a & b) == b);
         }

         if (underlyingType == typeof(ulong))
         {
            return Box<ulong>(value, flags, (a, b) => (a & b) == b);
         }

         if (underlyingType == typeof(char))
         {
            return Box<char>(value, flags, (a, b) => (a & b) == b);
         }

         // Reached only for an underlying type outside the integral types listed above.
         throw new ArgumentException("Unknown enum underlying type " + underlyingType.Name);
      }

      [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "flags")]
      public static T Set<T>(this T value, T flags)
         where T : struct
      {
         if (!typeof(T).IsEnum)
         {
            throw new ArgumentException("The type parameter T must be an enum type");
         }

         // OR merges flags into value. For sbyte, byte, short, ushort and char, the operands are
         // promoted to int, so the result is cast back before boxing. That keeps the boxed type
         // equal to the underlying type, so the final (T) unbox succeeds.
         var underlyingType = Enum.GetUnderlyingType(typeof(T));
         if (underlyingType == typeof(int))
         {
            return (T) Box<int>(value, flags, (a, b) => a | b);
         }

         if (underlyingType == typeof(SByte))
         {
            return (T) Box<sbyte>(value, flags, (a, b) => (sbyte) (a | b));
         }

         if (underlyingType == typeof(byte))
         {
            return (T) Box<byte>(value, flags, (a, b) => (byte) (a | b));
         }

         if (underlyingType == typeof(short))
         {
            return (T) Box<short>(value, flags, (a, b) => (short) (a | b));
         }

         if (underlyingType == typeof(ushort))
         {
            return (T) Box<ushort>(value, flags, (a, b) => (ushort) (a | b));
         }

         if (underlyingType == typeof(uint))
         {
            return (T) Box<uint>(value, flags, (a, b) => a | b);
         }

         if (underlyingType == typeof(long))
         {
            return (T) Box<long>(value, flags, (a, b) => a | b);
         }

         if (underlyingType == typeof(ulong))
         {
            return (T) Box<ulong>(value, flags, (a, b) => a | b);
         }

         if (underlyingType == typeof(char))
         {
            return (T) Box<char>(value, flags, (a, b) => (char) (a | b));
         }

         throw new ArgumentException("Unknown enum underlying type " + underlyingType.Name);
      }

      [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "flags")]
      public static T Unset<T>(this T value, T flags)
         where T : struct
      {
         if (!typeof(T).IsEnum)
         {
            throw new ArgumentException("The type parameter T must be an enum type");
         }

         // Clears the bits of flags by ANDing with their complement. Example: value 7 and flags 2
         // give 5. The same narrowing casts as in Set apply.
         var underlyingType = Enum.GetUnderlyingType(typeof(T));
         if (underlyingType == typeof(int))
         {
            return (T) Box<int>(value, flags, (a, b) => a & ~b);
         }

         if (underlyingType == typeof(SByte))
         {
            return (T) Box<sbyte>(value, flags, (a, b) => (sbyte) (a & ~b));
         }

         if (underlyingType == typeof(byte))
         {
            return (T) Box<byte>(value, flags, (a, b) => (byte) (a & ~b));
         }

         if (underlyingType == typeof(short))
         {
            return (T) Box<short>(value, flags, (a, b) => (short) (a & ~b));
         }

         if (underlyingType == typeof(ushort))
         {
            return (T) Box<ushort>(value, flags, (a, b) => (ushort) (a & ~b));
         }

         if (underlyingType == typeof(uint))
         {
            return (T) Box<uint>(value, flags, (a, b) => a & ~b);
         }

         if (underlyingType == typeof(long))
         {
            return (T) Box<long>(value, flags, (a, b) => a & ~b);
         }

         if (underlyingType == typeof(ulong))
         {
            return (T) Box<ulong>(value, flags, (a, b) => a & ~b);
         }

         if (underlyingType == typeof(char))
         {
            return (T) Box<char>(value, flags, (a, b) => (char) (a & ~b));
         }

         throw new ArgumentException("Unknown enum underlying type " + underlyingType.Name);
      }

      /// <summary>
      /// The two overloads differ only in the lambda's return type. Lambdas returning bool bind
      /// here; the bitwise lambdas return integral values that are not bool, so they bind to the
      /// object overload and come back boxed as the underlying type.
      /// </summary>
      private static bool Box<T>(object value, object flags, Func<T, T, bool> operation)
      {
         return operation((T) value, (T) flags);
      }

      private static object Box<T>(object value, object flags, Func<T, T, object> operation)
      {
         return operation((T) value, (T) flags);
      }

      /// <summary>
      /// Looks up the enum field named by value.ToString() and returns its EnumMember Value.
      /// Combined flag values and undefined numbers name no field, so no attribute is found. In
      /// strict mode that throws; otherwise the result falls back to ToString().
      /// </summary>
      public static string ToEnumMemberValue<T>(this T value, bool strict = true)
         where T : struct
      {
         if (!typeof(T).IsEnum)
         {
            throw new ArgumentException("The type parameter T must be an enum type");
         }

         FieldInfo fieldInfo = typeof(T).GetField(value.ToString());
         string propertyValue = fieldInfo?.GetCustomAttributes<EnumMemberAttribute>(false)
            .FirstOrDefault()?.Value;

         if (propertyValue == null && strict)
         {
            throw new InvalidOperationException("EnumMemberAttribute not defined for the specified enum value");
         }

         return propertyValue ?? value.ToString();
      }

      /// <summary>
      /// Reverse lookup: takes the first enum constant whose EnumMember Value equals the text, or,
      /// when not strict, whose name equals it, and parses that constant's name. Filtering on
      /// FieldType == T leaves out the instance field that holds the underlying value. If nothing
      /// matches, TryParse receives null and fails, which raises InvalidOperationException.
      /// </summary>
      public static T FromEnumMemberValue<T>(this object value, bool strict = true)
         where T : struct
      {
         if (!typeof(T).IsEnum)
         {
            throw new ArgumentException("The type parameter T must be an enum type");
         }

         string strValue = value as string ?? value.ToString();
         bool succeeded = Enum.TryParse(typeof(T).GetFields()
            .Where(field => field.FieldType == typeof(T))
            .FirstOrDefault(field => field.GetCustomAttributes<EnumMemberAttribute>(false).Any(
               attr => attr.Value == strValue) || (!strict && field.Name == strValue))
            ?.Name, out T parsed);

         if (!succeeded)
         {
            throw new InvalidOperationException("EnumMemberAttribute not defined with the specified value");
         }

         return parsed;
      }
   }
}
