/*
 * Attribute that stores a type name as a string; the Type overload passes FullName, so both forms
 * store the same text.
 */
using System;

namespace Garvovex.Engine
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class LayoutForAttribute : Attribute
    {
        public readonly string PropertiesDual;

        public LayoutForAttribute(string propertiesDual)
        {
            PropertiesDual = propertiesDual;
        }

        public LayoutForAttribute(Type propertiesDual) : this(propertiesDual.FullName)
        {
        }
    }
}
