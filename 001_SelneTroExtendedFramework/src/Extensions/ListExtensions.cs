/*
 * List mutation helpers that use List<T>'s own methods when the target is a List<T>, and otherwise
 * fall back to item-by-item loops over IList<T>.
 */
using System;
using System.Collections.Generic;

namespace SelneTro.ExtendedFramework.Extensions
{
   public static class ListExtensions
   {
      /// <summary>
      /// Removes the first equal item, if any, then appends item, so an existing entry moves to the
      /// end. Further duplicates are left in place.
      /// </summary>
      public static void Update<T>(this List<T> list, T item)
      {
         if (list.Contains(item))
         {
            list.Remove(item);
         }

         list.Add(item);
      }

      public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
      {
         if (list is List<T> asList)
         {
            asList.AddRange(items);
            return;
         }

         foreach (T item in items)
         {
            list.Add(item);
         }
      }

      public static void ForEach<T>(this IList<T> list, Action<T> action)
      {
         if (list is List<T> asList)
         {
            asList.ForEach(action);
            return;
         }

         foreach (var item in list)
         {
            action.Invoke(item);
         }
      }
   }
}
