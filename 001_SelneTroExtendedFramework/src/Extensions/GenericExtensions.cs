/*
 * Reflection-based structural comparison. Equivalent and Difference both recurse through an object
 * graph. Objects assignable to T are compared over the public instance properties declared on
 * their runtime type, skipping names that also appear on T. IList values are compared element by
 * element, and anything else falls back to Equals. Difference collects the PropertyInfo under
 * which each mismatch was found, where Equivalent returns a bool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SelneTro.ExtendedFramework.Extensions
{
   public static class GenericExtensions
   {
      /// <summary>
      /// A null params array returns false; otherwise membership uses default equality.
      /// </summary>
      public static bool In<T>(this T source, params T[] list)
      {
         return list != null && list.Contains(source);
      }

      /// <summary>
      /// Null is equivalent only to null, and objects of different runtime types are never
      /// equivalent.
      /// </summary>
      public static bool Equivalent<T>(this object @this, object that,
         Func<T, T, bool> requirementOnObjectsOfType = null)
         where T : class
      {
         if (@this == null)
         {
            return that == null;
         }

         if (that == null)
         {
            return false;
         }

         var thisType = @this.GetType();
         var thatType = that.GetType();
         if (thisType != thatType)
         {
            return false;
         }

         if (typeof(T).IsAssignableFrom(thisType))
         {
            var @thisAsT = @this as T;
            var thatAsT = that as T;
            if (@thisAsT == null || thatAsT == null)
            {
               throw new ArgumentException("Impossible to reach this code(tm)");
            }

            // The optional requirement is the only check on T's own members, because those
            // properties are excluded from the reflective walk below.
            if (requirementOnObjectsOfType != null && !requirementOnObjectsOfType(@thisAsT, thatAsT))
            {
               return false;
            }

            // DeclaredOnly limits the walk to properties declared on the runtime type itself, so
            // inherited properties are not compared.
            var thisProperties = thisType
               .GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField)
               .ToList();

            var propertiesToExclude = typeof(T).GetProperties().Select(x => x.Name);
            return thisProperties
               .Where(x => !propertiesToExclude.Contains(x.Name))
               .All(propertyInfo => Equivalent<T>(propertyInfo.GetValue(@this), propertyInfo.GetValue(that), requirementOnObjectsOfType));
         }

         if (typeof(IList).IsAssignableFrom(thisType))
         {
            IList @thisAsIList = @this as IList;
            IList thatAsIList = that as IList;
            if (@thisAsIList == null || thatAsIList == null)
            {
               throw new ArgumentException("Impossible to reach this code(tm)");
            }

            if (@thisAsIList.Count != thatAsIList.Count)
            {
               return false;
            }

            // Elements are paired by index, so the same items in a different order are not
            // equivalent.
            return !@thisAsIList.Cast<object>()
               .Where((t, i) => !Equivalent<T>(t, thatAsIList[i], requirementOnObjectsOfType))
               .Any();
         }

         return @this.Equals(that);
      }

      /// <summary>
      /// propertyInfo is the property holding the current pair of values. Top-level calls pass
      /// null, so a mismatch at the root adds a null entry. The same property can be added more
      /// than once, for example once per differing list element.
      /// </summary>
      public static IEnumerable<PropertyInfo> Difference<T>(this object @this, object that,
         Func<object, object> listKeySelector, PropertyInfo propertyInfo = null)
         where T : class
      {
         IList<PropertyInfo> changedProperties = new List<PropertyInfo>();
         if (listKeySelector == null)
         {
            // The default key is null for every element, and OrderBy is stable, so lists then keep
            // their original order.
            listKeySelector = item => null;
         }

         if (@this == null || that == null)
         {
            if (@this != null || that != null)
            {
               changedProperties.Add(propertyInfo);
            }
            return changedProperties;
         }

         var thisType = @this.GetType();
         var thatType = that.GetType();
         if (thisType != thatType)
         {
            // Unlike Equivalent, differing runtime types throw instead of counting as a
            // difference.
            throw new ArgumentException("this and that cannot be of the same type", nameof(that));
         }

         if (typeof(T).IsAssignableFrom(thisType))
         {
            var @thisAsT = @this as T;
            var thatAsT = that as T;
            if (@thisAsT == null || thatAsT == null)
            {
               throw new ArgumentException("Impossible to reach this code(tm)");
            }

            var thisProperties = thisType
               .GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetField)
               .ToList();

            var propertiesToExclude = typeof(T).GetProperties().Select(x => x.Name);
            thisProperties
               .Where(x => !propertiesToExclude.Contains(x.Name))
               .ToList()
               .ForEach(propInfo => Difference<T>(propInfo.GetValue(@this), propInfo.GetValue(that), listKeySelector, propInfo)
                  .ToList().ForEach(changedProperties.Add));

            return changedProperties;
         }

         if (typeof(IList).IsAssignableFrom(thisType))
         {
            IList @thisAsIList = @this as IList;
            IList thatAsIList = that as IList;
            if (@thisAsIList == null || thatAsIList == null)
            {
               throw new ArgumentException("Impossible to reach this code(tm)");
            }

            // A count mismatch reports the list's property once, without comparing any elements.
            if (@thisAsIList.Count != thatAsIList.Count)
            {
               changedProperties.Add(propertyInfo);
               return changedProperties;
            }

            // Sorting both lists by key lines up elements with equal keys before the index-wise
            // comparison, so lists that are only reordered do not show as changed.
            @thisAsIList = @thisAsIList.Cast<object>().OrderBy(listKeySelector).ToList();
            thatAsIList = thatAsIList.Cast<object>().OrderBy(listKeySelector).ToList();

            for (int i = 0; i < @thisAsIList.Count; i++)
            {
               Difference<T>(@thisAsIList[i], thatAsIList[i], listKeySelector, propertyInfo)
                  .ToList().ForEach(changedProperties.Add);
            }

            return changedProperties;
         }

         if (!@this.Equals(that))
         {
            changedProperties.Add(propertyInfo);
         }

         return changedProperties;
      }
   }
}
