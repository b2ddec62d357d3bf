/*
 * Builds recursive lambdas with a fix-point combinator and uses them to flatten trees lazily. The
 * private Y hands a function a reference to itself, and the public Y overloads apply that to
 * single items or sequences. Given a child selector, they yield each node and then its descendants
 * depth first, optionally transformed or paired with its parent. N, E and L make null sequences
 * and items safe to enumerate. W and FuncFactory only help the compiler infer delegate types.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Printing.Sense.Core.Util
{
    public static class LinqHelper
    {
        #region Fix-Point Combinator for Recursive Lambdas

        #region Y & IY combinator for Func<R>, Func<IEnumerable<R>> and its combinations

        // Based on: http://stackoverflow.com/questions/370893/why-use-recursive-lambda-expression-y-combinator

        private delegate Func<A, R> Recursive<A, R>(Recursive<A, R> r);

        /// <summary>
        /// Receives a node and its parent; roots get default(TSource) as their parent.
        /// </summary>
        public delegate TResult Transform<in TSource, out TResult>(TSource child, TSource parent);

        // That is, this will apply fix-point combinator to a function
        private static Func<A, R> Y<A, R>(Func<Func<A, R>, Func<A, R>> f)
        {
            // g starts null and is set on return; the function given to f calls g only when
            // invoked, so f may store its argument but must not call it while building its result.
            Func<A, R> g = null;
            var @recursive = f(item => g(item));
            return g = item => @recursive(item);
        }

        // That is, this will apply fix-point combinator to a function
        private static Func<A, D, R> Y<A, D, R>(Func<Func<A, D, R>, Func<A, D, R>> f)
        {
            Func<A, D, R> g = null;
            var @recursive = f((item1, item2) => g(item1, item2));
            return g = (item1, item2) => @recursive(item1, item2);
        }

        // That is, for those that need transform IEnumerable to use a fix-point combinator
        private static IEnumerable<TResult> IYT<TSource, TResult>(this IEnumerable<TSource> @this, Func<Func<IEnumerable<TSource>, IEnumerable<TResult>>, Func<IEnumerable<TSource>, IEnumerable<TResult>>> combinator)
        {
            // The fixed point is applied to the whole sequence at once, after a null sequence has
            // been made empty.
            return Y<IEnumerable<TSource>, IEnumerable<TResult>>(combinator)(@this.N());
        }

        // That is, for those that need transform IEnumerable to use a fix-point combinator
        private static IEnumerable<TSource> IY<TSource>(this IEnumerable<TSource> @this, Func<Func<IEnumerable<TSource>, IEnumerable<TSource>>, Func<IEnumerable<TSource>, IEnumerable<TSource>>> combinator)
        {
            return Y<IEnumerable<TSource>, IEnumerable<TSource>>(combinator)(@this.N());
        }

        // That is, for those methods that expose IEnumerable<T>
        public static IEnumerable<TSource> Y<TSource>(this IEnumerable<TSource> @this, Func<Func<TSource, IEnumerable<TSource>>, Func<TSource, IEnumerable<TSource>>> combinator)
        {
            // Here the combinator works per item, and the expansions of all items are concatenated
            // in order.
            var y = Y<TSource, IEnumerable<TSource>>(combinator);
            return @this.N().SelectMany(y);
        }

        // That is, for those methods that expose T
        public static IEnumerable<TSource> Y<TSource>(this TSource @this, Func<Func<TSource, IEnumerable<TSource>>, Func<TSource, IEnumerable<TSource>>> combinator)
        {
            return @this.E().Y(combinator);
        }

        #endregion Y & IY combinator for Func<R>, Func<IEnumerable<R>> and its combinations

        #region DY combinator for Func<a, r> based combinators

        public static IEnumerable<TSource> Y<TSource>(this IEnumerable<TSource> @this,
                                                        Func<TSource, IEnumerable<TSource>> leafSelector)
        {
            // Yields each item, then recursively what leafSelector returns for it: a lazy
            // depth-first pre-order walk. Example: A with children B and C, and B with child D,
            // yields A, B, D, C. leafSelector is called for every item, null ones included, though
            // a null item itself is not yielded. A null child list counts as empty. The structure
            // must hold no cycle, since nothing stops the recursion.
            return @this
                .IY(f => items => items.SelectMany(
                    item => item.E()
                        .Concat(
                            f(leafSelector(item).N()
                            ))));
        }

        public static IEnumerable<TSource> Y<TSource>(this TSource @this,
                                                    Func<TSource, IEnumerable<TSource>> leafSelector)
        {
            return Y(@this.E(), leafSelector);
        }

        public static IEnumerable<TResult> Y<TSource, TResult>(this IEnumerable<TSource> @this,
                                                    Func<TSource, IEnumerable<TSource>> leafSelector,
                                                    Func<TSource, TResult> transform)
        {
            // Same walk as above, with transform applied to each visited node in order.
            return @this
                .IY(f => items => items.SelectMany(
                    item => item.E()
                        .Concat(
                            f(leafSelector(item).N()
                            ))))
                .Select(transform);
        }

        public static IEnumerable<TResult> Y<TSource, TResult>(this TSource @this,
                                                        Func<TSource, IEnumerable<TSource>> leafSelector,
                                                        Func<TSource, TResult> transform)
        {
            return Y(@this.E(), leafSelector, transform);
        }

        public static Func<TSource, TResult> W<TSource, TResult>(this TSource @this, Func<TSource, TResult> wrap)
        {
            // The receiver only fixes TSource, so a lambda can be written without spelling out its
            // types.
            return wrap;
        }

        public static IEnumerable<TResult> Y<TSource, TResult>(this IEnumerable<TSource> @this,
                                                        Func<TSource, IEnumerable<TSource>> leafSelector,
                                                        Transform<TSource, TResult> transform)
        {
            // Each root is paired with default(TSource) as parent, and each child with the node it
            // came from, so transform sees both. Example: A with child B gives transform(A,
            // default) and then transform(B, A). A null transform result is dropped by E.
            return @this.N().Select(i => new Tuple<TSource, TSource>(i, default(TSource)))
                .IYT<Tuple<TSource, TSource>, TResult>(f => items => items.SelectMany(
                    child => transform(child.Item1, child.Item2).E()
                        .Concat(
                            f(leafSelector(child.Item1).N().Select(leaf => new Tuple<TSource, TSource>(leaf, child.Item1))
                            ))));
        }

        public static IEnumerable<TResult> Y<TSource, TResult>(this TSource @this,
                                                        Func<TSource, IEnumerable<TSource>> leafSelector,
                                                        Transform<TSource, TResult> transform)
        {
            return Y(@this.E(), leafSelector, transform);
        }

        #endregion DY combinator for Func<a, r> based combinators

        #region LY combinator for both Funcs and extension methods

        public static IEnumerable<TSource> LY<TSource>(this IEnumerable<TSource> @this,
                                                    Func<Func<TSource, IEnumerable<TSource>>, Func<TSource, IEnumerable<TSource>>> combinator)
        {
            // Each item is yielded first, then whatever the combinator returns for it.
            return @this.Y(
                junction =>
                {
                    // The function handed to the combinator yields its argument and then the
                    // result function applied to that argument, which is how the combinator
                    // recurses.
                    var workflow = new Func<TSource, IEnumerable<TSource>>(item =>
                                                        item.L()
                                                            .Concat(junction(item)));
                    var recursive = combinator(workflow);
                    return new Func<TSource, IEnumerable<TSource>>(item =>
                                    item.L()
                                        .Concat(recursive(item)));
                });
        }

        public static IEnumerable<TSource> L<TSource>(this TSource @this,
                                                    Func<Func<TSource, IEnumerable<TSource>>, Func<TSource, IEnumerable<TSource>>> combinator)
        {
            // A null item gives an empty result.
            return LY(@this.L(), combinator);
        }

        #endregion LY combinator for both Funcs and extension methods

        #endregion Fix-Point Combinator for Recursive Lambdas

        #region Wrappers

        public static IEnumerable<TSource> N<TSource>(this IEnumerable<TSource> @this)
        {
            // A null sequence becomes empty, so callers can enumerate any result without a null
            // check.
            return @this ?? Enumerable.Empty<TSource>();
        }

        public static IEnumerable<TSource> L<TSource>(this IEnumerable<TSource> @this)
        {
            return @this.N();
        }

        private static IEnumerable<TSource> IL<TSource>(this TSource @this)
        {
            // As an iterator, the one-element sequence is built lazily and holds the item until it
            // is enumerated.
            yield return @this;
        }

        public static IEnumerable<TSource> L<TSource>(this TSource @this)
        {
            // ReferenceEquals boxes value types, so a value-type item is always wrapped, default
            // values included.
            if (!ReferenceEquals(@this, null))
                return @this.IL();

            return Enumerable.Empty<TSource>();
        }

        public static IEnumerable<TSource> E<TSource>(this TSource @this)
        {
            // Behaves the same as L for a single item.
            if (!ReferenceEquals(@this, null))
                return @this.IL();

            return Enumerable.Empty<TSource>();
        }

        #endregion Wrappers
    }
}

#region Questionable Cheesecake Extension

namespace Garvovex.Printing.Sense.Core.Util
{
    #region Reduce Namespace Complexity for Creating Fix-Point Combinator Functions

    public static class FuncFactory<T1>
    {
        public static Func<T1, TResult> New<TResult>(Func<T1, TResult> convert)
        {
            // The class's type argument fixes T1, so only TResult is inferred from the lambda.
            return convert;
        }
    }

    #endregion Reduce Namespace Complexity for Creating Fix-Point Combinator Functions
}

#endregion Questionable Cheesecake Extension
