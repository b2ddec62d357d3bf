/*
 * Declares a marker attribute with no data that can be applied only to properties.
 */
using System;

namespace SelneTro.ExtendedFramework.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SyncOnlyAttribute : Attribute
    {
        public SyncOnlyAttribute() { }
    }
}
