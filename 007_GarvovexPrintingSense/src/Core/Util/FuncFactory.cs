/*
 * Returns the delegate unchanged, which lets callers fix T1 and T2 while TResult is inferred.
 */
using System;

namespace Garvovex.Printing.Sense.Core.Util
{
    public static class FuncFactory<T1, T2>
    {
        public static Func<T1, T2, TResult> New<TResult>(Func<T1, T2, TResult> convert)
        {
            return convert;
        }
    }
}
