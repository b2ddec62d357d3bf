using System.Threading.Tasks;

namespace SelneTro.Common.Triggers
{
    /// <summary>
    /// A trigger fired by a call; its actions run on the thread pool.
    /// </summary>
    public class AsyncTrigger : TriggerBase, IExplicitTrigger
    {
        /// <summary>False when the trigger is disabled and nothing runs.</summary>
        public bool Trig()
        {
            if (!Enabled)
            {
                return false;
            }
            Task.Run(() => TriggerInternal());
            return true;
        }
    }
}
