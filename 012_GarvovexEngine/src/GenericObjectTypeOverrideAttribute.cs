/*
 * Marks a class, at most once and without passing to subclasses, with a type name string set
 * through the constructor.
 */
using System;

namespace Garvovex.Engine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class GenericObjectTypeOverrideAttribute : Attribute
    {
        public string TypeName { get; set; }
        public GenericObjectTypeOverrideAttribute(string typeName)
        {
            TypeName = typeName;
        }
    }
}
