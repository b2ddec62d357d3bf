/*
 * LINQ-style helpers: comma joining, and non-generic query operators taking a LambdaExpression,
 * which forward to ReflectionSupport. Also a full outer join, lazy chunking, dropping the last
 * item, recursive flattening, and Distinct driven by delegates wrapped in DelegateComparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SelneTro.ExtendedFramework.Extensions.Support;
using SelneTro.ExtendedFramework.Reflection;

namespace SelneTro.ExtendedFramework.Extensions
{
   public static class EnumerableExtensions
   {
      public static string AsCommaSeparatedString<T>(this IEnumerable<T> values)
      {
         // An array is reused as is; anything else is materialized once, so Any and Join do not
         // enumerate the source twice. Null elements become empty strings, so {1, null, 3} gives
         // "1, , 3".
         T[] vals = values as T[] ?? values.ToArray();
         return vals.Any() ? string.Join(", ", vals.Select(v => v?.ToString() ?? string.Empty)) : string.Empty;
      }

      /// <summary>
      /// These overloads serve sequences whose element type is known only at run time; all the work
      /// is done by ReflectionSupport.
      /// </summary>
      public static IEnumerable Cast(this IEnumerable enumerable, Type resultInnerType)
      {
         return ReflectionSupport.Cast(enumerable, resultInnerType);
      }

      public static IEnumerable Select(this IEnumerable enumerable, LambdaExpression lambdaExpression)
      {
         return ReflectionSupport.Select(enumerable, lambdaExpression);
      }

      public static IEnumerable Where(this IEnumerable enumerable, LambdaExpression lambdaExpression)
      {
         return ReflectionSupport.Where(enumerable, lambdaExpression);
      }

      public static IEnumerable OrderBy(this IEnumerable enumerable, LambdaExpression lambdaExpression)
      {
         return ReflectionSupport.OrderBy(enumerable, lambdaExpression);
      }

      public static IEnumerable OrderByDescending(this IEnumerable enumerable, LambdaExpression lambdaExpression)
      {
         return ReflectionSupport.OrderByDescending(enumerable, lambdaExpression);
      }

      public static IEnumerable ThenBy(this IEnumerable enumerable, LambdaExpression lambdaExpression)
      {
         return ReflectionSupport.ThenBy(enumerable, lambdaExpression);
      }

      public static IEnumerable ThenByDescending(this IEnumerable enumerable, LambdaExpression lambdaExpression)
      {
         return ReflectionSupport.ThenByDescending(enumerable, lambdaExpression);
      }

      #region Join

      /// <summary>
      /// Convenience form for two sequences of the same type, where one selector keys both sides.
      /// </summary>
      public static IEnumerable<JoinPair<T, T>> FullOuterJoin<T, TKey>(this IEnumerable<T> left, IEnumerable<T> right,
         Func<T, TKey> keySelector,
         IEqualityComparer<TKey> equalityComparer = null)
      {
         return left.FullOuterJoin(right, keySelector, keySelector, equalityComparer);
      }

      public static IEnumerable<JoinPair<TLeft, TRight>> FullOuterJoin<TLeft, TRight, TKey>(
         this IEnumerable<TLeft> left,
         IEnumerable<TRight> right,
         Func<TLeft, TKey> leftKeySelector,
         Func<TRight, TKey> rightKeySelector,
         IEqualityComparer<TKey> equalityComparer = null)
      {
         // Both inputs are materialized because each is enumerated twice, once per GroupJoin.
         left = left as IList<TLeft> ?? left.ToList();
         right = right as IList<TRight> ?? right.ToList();
         equalityComparer = equalityComparer ?? EqualityComparer<TKey>.Default;

         // A left outer join is unioned with a right outer join, and an unmatched item is paired
         // with the default of the other type. Union compares the anonymous pairs member by member
         // with default equality, so a matched pair produced by both halves appears once. Example:
         // left {1,2} and right {2,3} give (1,default), (2,2), (default,3).
         return
            left.GroupJoin(right, leftKeySelector, rightKeySelector, (x, y) => new {LeftItem = x, RightItems = y},
                  equalityComparer)
               .SelectMany(x => x.RightItems.DefaultIfEmpty(), (x, y) => new {x.LeftItem, RightItem = y})
               .Union(
                  right.GroupJoin(left, rightKeySelector, leftKeySelector, (x, y) => new {RightItem = x, LeftItems = y},
                        equalityComparer)
                     .SelectMany(x => x.LeftItems.DefaultIfEmpty(), (x, y) => new {LeftItem = y, x.RightItem}))
               .Select(x => new JoinPair<TLeft, TRight>(x.LeftItem, x.RightItem));
      }
      #endregion

      /// <summary>
      /// Lazy: each chunk is a deferred Take over a growing chain of Skip calls. So the source is
      /// enumerated again for every Any check and every chunk read.
      /// </summary>
      public static IEnumerable<IEnumerable<T>> Chunk<T>(this IEnumerable<T> source, int chunkSize)
      {
         while (source.Any())
         {
            yield return source.Take(chunkSize);
            source = source.Skip(chunkSize);
         }
      }

      /// <summary>
      /// Holds one item back and yields it only after another item is read, so the final item is
      /// never yielded. Empty and single-item sequences yield nothing.
      /// </summary>
      public static IEnumerable<T> TakeAllButLast<T>(this IEnumerable<T> source)
      {
         using (var it = source.GetEnumerator())
         {
            bool hasRemainingItems;
            bool isFirst = true;
            T item = default(T);
            do
            {
               hasRemainingItems = it.MoveNext();
               if (!hasRemainingItems)
               {
                  continue;
               }
               if (!isFirst)
               {
                  yield return item;
               }
               item = it.Current;
               isFirst = false;
            } while (hasRemainingItems);
         }
      }

      /// <summary>
      /// Expands nested enumerables depth-first. Strings are treated as leaves rather than split
      /// into characters.
      /// </summary>
      public static IEnumerable<object> Flatten(this IEnumerable source)
      {
         foreach (var item in source)
         {
            if (item is IEnumerable && !(item is string))
            {
               foreach (var subitem in Flatten((IEnumerable)item))
               {
                  yield return subitem;
               }
            }
            else
            {
               yield return item;
            }
         }
      }

      /// <summary>
      /// The delegates are wrapped in DelegateComparer for LINQ Distinct, which keeps the first
      /// item of each equal group.
      /// </summary>
      public static IEnumerable<T> Distinct<T>(this IEnumerable<T> items, Func<T, T, bool> equals, Func<T, int> hashCode)
      {
         return items.Distinct(new DelegateComparer<T>(equals, hashCode));
      }

      /// <summary>
      /// Passes null for the hash function; how items are grouped then depends on DelegateComparer.
      /// </summary>
      public static IEnumerable<T> Distinct<T>(this IEnumerable<T> items, Func<T, T, bool> equals)
      {
         return items.Distinct(new DelegateComparer<T>(equals, null));
      }
   }
}
