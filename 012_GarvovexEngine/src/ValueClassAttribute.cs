using System;

namespace Garvovex.Engine
{
    /// <summary>
    /// Specifies that an object should be serialized as a value.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ValueClassAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the ValueClassAttribute.
        /// </summary>
        public ValueClassAttribute()
        {
        }
    }
}
