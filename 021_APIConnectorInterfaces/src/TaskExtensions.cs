/*
 * Blocks until the task completes and returns its result. GetAwaiter().GetResult() rethrows the
 * task's own exception, where Result would wrap it in an AggregateException.
 */
using System;
using System.Threading.Tasks;

namespace APIConnectorInterfaces
{
    public static class TaskExtensions
    {
        public static TResult WaitAndUnwrapException<TResult>(this Task<TResult> task)
        {
            if (task == null)
            {
                throw new ArgumentNullException(nameof(task));
            }
            
            return task.GetAwaiter().GetResult();
        }
    }
}
