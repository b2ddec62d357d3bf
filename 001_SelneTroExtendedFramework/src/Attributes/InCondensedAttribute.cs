using System;

namespace SelneTro.ExtendedFramework.Attributes
{
    /// <summary>
    /// Marks the members that make up the condensed form of a domain object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class InCondensedAttribute : Attribute
    {
    }
}
