using System;
using System.Activities;

namespace Garvovex.Burn.Flow.Common
{
    /// <summary>
    /// The workflow activity that runs a navigation flow on the workflow's thread.
    /// </summary>
    public class FlowActivity : CodeActivity
    {
        private readonly Action _execute;

        public FlowActivity(Action execute)
        {
            _execute = execute;
        }

        protected override void Execute(CodeActivityContext context)
        {
            _execute();
        }
    }
}
