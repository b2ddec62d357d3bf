/*
 * Tags a member with a string key and a BurnPropertyType. It has no AttributeUsage, so it may go
 * on any target, once per member.
 */
using System;

namespace Garvovex.Burn.Common.Attributes
{
    public class BurnPropertyAttribute : Attribute
    {
        public BurnPropertyType BurnPropertyType { get; private set; }
        public string PropertyConstant { get; private set; }
        public BurnPropertyAttribute(string propertyConstant, BurnPropertyType burnPropertyType)
        {
            PropertyConstant = propertyConstant;
            this.BurnPropertyType = burnPropertyType;
        }


    }

    /// <summary>
    /// Three distinct values, 0 to 2; every other name is an alias that reuses one of them.
    /// </summary>
    public enum BurnPropertyType
    {
        StringProperty,
        BoolProperty,
        SecureStringProperty,
        String = StringProperty,
        STRING = StringProperty,
        Boolean = BoolProperty,
        BOOLEAN = BoolProperty,
        ENCRYPTED = SecureStringProperty
    }

}
