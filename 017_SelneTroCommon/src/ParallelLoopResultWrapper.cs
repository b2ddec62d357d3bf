using System.Threading.Tasks;

namespace SelneTro.Common
{
    /// <summary>
    /// The result of a parallel loop.
    /// </summary>
    public class ParallelLoopResultWrapper
    {
        public ParallelLoopResultWrapper(ParallelLoopResult result)
        {
            IsCompleted = result.IsCompleted;
        }

        public bool IsCompleted { get; }
    }
}
