using System;
using System.Reflection;

using SelneTro.ExtendedFramework.Reflection;

namespace SelneTro.ExtendedFramework.Extensions
{
  /// <summary>
  /// Contains static methods extending the Object class.
  /// </summary>
  public static class ObjectExtensions
  {
    /// <summary>
    /// Looks up the private generic CastTo&lt;T&gt; once; the public CastTo binds it to a runtime
    /// Type.
    /// </summary>
    private static readonly MethodInfo _castMethod = ReflectionSupport.GetMethod(typeof(ObjectExtensions), "CastTo", BindingFlags.NonPublic | BindingFlags.Static);

    /// <summary>
    /// Converts current value to given type.
    /// </summary>
    /// <param name="value">Value to cast.</param>
    /// <param name="type">Type for value to be casted.</param>
    /// <returns>Value casted to given type.</returns>
    public static object CastTo(this object value, Type type)
    {
      // Each call closes the generic method over the given type, so the cast follows C# cast rules
      // for that type. Unboxing needs the exact type, so a boxed int cast to long fails.
      var castMethod = _castMethod.MakeGenericMethod(new[] {type});
      // Casting null to a value type throws, while null cast to a reference type returns null.
      return ReflectionSupport.InvokeMethod(castMethod, null, new object[] {value});
    }

    private static T CastTo<T>(object obj)
    {
      // Only reference, boxing and unboxing conversions apply here; user-defined conversion
      // operators are never used, because T is generic.
      return (T) obj;
    }

    /// <summary>
    /// Determines if the current value is of given type.
    /// </summary>
    /// <param name="obj">Value to check.</param>
    /// <typeparam name="T">Type to check against.</typeparam>
    /// <returns>True if current value is of given type.
    /// False if not.</returns>
    public static bool Is<T>(this object obj)
    {
      // For null this is always false, so IsNot returns true for null.
      return obj is T;
    }

    /// <summary>
    /// Determines if the current value is of given types.
    /// </summary>
    /// <param name="obj">Value to check.</param>
    /// <typeparam name="T1">Type to check against.</typeparam>
    /// <typeparam name="T2">Type to check against.</typeparam>
    /// <returns>True if current value is one of given type.
    /// False if not.</returns>
    public static bool Is<T1, T2>(this object obj)
    {
      // Checks stop at the first match; order does not change the result.
      return (obj is T1) || (obj is T2);
    }

    /// <summary>
    /// Determines if the current value is of given types.
    /// </summary>
    /// <param name="obj">Value to check.</param>
    /// <typeparam name="T1">Type to check against.</typeparam>
    /// <typeparam name="T2">Type to check against.</typeparam>
    /// <typeparam name="T3">Type to check against.</typeparam>
    /// <returns>True if current value is one of given type.
    /// False if not.</returns>
    public static bool Is<T1, T2, T3>(this object obj)
    {
      return (obj is T1) || (obj is T2) || (obj is T3);
    }

    /// <summary>
    /// Determines if the current value is of given types.
    /// </summary>
    /// <param name="obj">Value to check.</param>
    /// <typeparam name="T1">Type to check against.</typeparam>
    /// <typeparam name="T2">Type to check against.</typeparam>
    /// <typeparam name="T3">Type to check against.</typeparam>
    /// <typeparam name="T4">Type to check against.</typeparam>
    /// <returns>True if current value is one of given type.
    /// False if not.</returns>
    public static bool Is<T1, T2, T3, T4>(this object obj)
    {
      return (obj is T1) || (obj is T2) || (obj is T3) || (obj is T4);
    }

    /// <summary>
    /// Determines if the current value is of given type.
    /// </summary>
    /// <param name="obj">Value to check.</param>
    /// <typeparam name="T">Type to check against.</typeparam>
    /// <returns>True if current value is of given type.
    /// False if not.</returns>
    public static bool IsNot<T>(this object obj)
    {
      // null counts as "not T" for every T.
      return !obj.Is<T>();
    }

    /// <summary>
    /// Determines if the current value is of given types.
    /// </summary>
    /// <param name="obj">Value to check.</param>
    /// <typeparam name="T1">Type to check against.</typeparam>
    /// <typeparam name="T2">Type to check against.</typeparam>
    /// <returns>True if current value is one of given type.
    /// False if not.</returns>
    public static bool IsNot<T1, T2>(this object obj)
    {
      return !obj.Is<T1, T2>();
    }

    /// <summary>
    /// Determines if the current value is of given types.
    /// </summary>
    /// <param name="obj">Value to check.</param>
    /// <typeparam name="T1">Type to check against.</typeparam>
    /// <typeparam name="T2">Type to check against.</typeparam>
    /// <typeparam name="T3">Type to check against.</typeparam>
    /// <returns>True if current value is one of given type.
    /// False if not.</returns>
    public static bool IsNot<T1, T2, T3>(this object obj)
    {
      return !obj.Is<T1, T2, T3>();
    }

    /// <summary>
    /// Determines if the current value is of given types.
    /// </summary>
    /// <param name="obj">Value to check.</param>
    /// <typeparam name="T1">Type to check against.</typeparam>
    /// <typeparam name="T2">Type to check against.</typeparam>
    /// <typeparam name="T3">Type to check against.</typeparam>
    /// <typeparam name="T4">Type to check against.</typeparam>
    /// <returns>True if current value is one of given type.
    /// False if not.</returns>
    public static bool IsNot<T1, T2, T3, T4>(this object obj)
    {
      return !obj.Is<T1, T2, T3, T4>();
    }
  }
}
