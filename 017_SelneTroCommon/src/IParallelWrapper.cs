/*
 * Runs body for each item of source and returns the loop outcome wrapped in
 * ParallelLoopResultWrapper.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelneTro.Common
{
    public interface IParallelWrapper
    {
        ParallelLoopResultWrapper ForEach<T>(IEnumerable<T> source, System.Action<T> body);
    }
}
