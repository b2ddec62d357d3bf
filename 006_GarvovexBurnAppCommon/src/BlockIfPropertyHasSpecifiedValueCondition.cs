/*
 * Implements an install condition that blocks when a named property equals an expected value. Each
 * constructor records whether the comparison is textual or numeric, and Evaluate uses that to read
 * the property through the matching property-handler call.
 */
using System;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.App.Common
{
    public class BlockIfPropertyHasSpecifiedValueCondition : InstallCondition
    {
        private readonly IPropertyHandler _propertyHandler;
        
        /// <summary>
        /// The base class stores the property name as Target.
        /// </summary>
        private string Property
        {
            get { return Target; }
        }
        
        /// <summary>
        /// Set by the constructor overload that is called, and read by Evaluate to choose between
        /// the string and numeric property lookups.
        /// </summary>
        private readonly Type _typeOfValue;

        public BlockIfPropertyHasSpecifiedValueCondition(string property, string value, string displayMessage, IPropertyHandler propertyHandler)
            : base(InstallConditionType.BlockIfPropertyHasSpecifiedValue, property, value, displayMessage)
        {
            _propertyHandler = propertyHandler;
            _typeOfValue = typeof(string);
        }

        public BlockIfPropertyHasSpecifiedValueCondition(string property, long value, string displayMessage, IPropertyHandler propertyHandler)
            : base(InstallConditionType.BlockIfPropertyHasSpecifiedValue, property, value, displayMessage)
        {
            _propertyHandler = propertyHandler;
            _typeOfValue = typeof(long);
        }

        public override bool Evaluate()
        {
            bool conditionIsSet = false;            
            if (_typeOfValue == typeof (string))
            {
                // String comparison is exact and case-sensitive, so "Yes" does not match "yes".
                conditionIsSet = _propertyHandler.GetStringProperty(Property).Equals(ExpectedStringValue);
            }
            if (_typeOfValue == typeof (long))
            {
                conditionIsSet = _propertyHandler.GetNumericProperty(Property).Equals(ExpectedNumericValue);
            }            

            return conditionIsSet;
        }
    }
}
