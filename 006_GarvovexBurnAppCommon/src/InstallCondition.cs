/*
 * Base for checks run before installing. Each condition holds a type, a target, an expected value
 * and a message to show when the check fails. Subclasses supply the actual test by overriding
 * Evaluate.
 */
using System;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.App.Common
{
    using Garvovex.Burn.Common.Enums;
    using Garvovex.Burn.Common.Interfaces; 

    public abstract class InstallCondition : IInstallCondition
    {
        protected InstallConditionType Type { get; set; }
        protected string Target { get; set; }
        protected string ExpectedStringValue { get; set; }
        protected long ExpectedNumericValue { get; set; }

        public string DisplayMessage { get; set; }

        protected InstallCondition(InstallConditionType type, string target, string expectedValue, string displayMessage)
        {
            Type = type;
            Target = target;
            ExpectedStringValue = expectedValue;
            DisplayMessage = displayMessage;
        }

        /// <summary>
        /// Only one expected value is set per instance. This overload leaves ExpectedStringValue
        /// null, and the string overload leaves ExpectedNumericValue at 0.
        /// </summary>
        protected InstallCondition(InstallConditionType type, string target, long expectedValue, string displayMessage)
        {
            Type = type;
            Target = target;
            ExpectedNumericValue = expectedValue;
            DisplayMessage = displayMessage;
        }

        /// <summary>
        /// Without an override a condition always passes.
        /// </summary>
        public virtual bool Evaluate()
        {
            return true;
        }
    }
}
