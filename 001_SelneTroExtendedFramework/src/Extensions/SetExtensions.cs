using System.Collections.Generic;

namespace SelneTro.ExtendedFramework.Extensions
{
  /// <summary>
  /// Extension methods for set like instances.
  /// </summary>
  public static class SetExtensions
  {
    /// <summary>
    /// Replace or insert the given item in the set.
    /// </summary>
    /// <typeparam name="T">Type of items in the set.</typeparam>
    /// <param name="set">Target set to insert or replace the item in.</param>
    /// <param name="item">Item to insert or replace.</param>
    /// <returns>True if the item was replaced rather than inserted.</returns>
    public static bool Replace<T>(this ISet<T> set, T item)
    {
      // Remove comes before Add so an equal item stored earlier is replaced by this instance; Add
      // alone would keep the old one.
      bool wasReplaced = set.Remove(item);
      set.Add(item);
      return wasReplaced;
    }
  }
}
