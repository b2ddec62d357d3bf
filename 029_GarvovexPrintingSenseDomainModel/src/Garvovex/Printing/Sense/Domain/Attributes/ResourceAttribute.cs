using System;

namespace Garvovex.Printing.Sense.Domain.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ResourceAttribute : Attribute
    {
        /// <summary>
        /// Defaults allow every operation and no link, so a bare [Resource] only needs Name and
        /// FullName supplied.
        /// </summary>
        public ResourceAttribute()
        {
            Name = null;
            FullName = null;
            Operations = Operations.All;
            IsBidirectionalLink = false;
        }

        /// <summary>
        ///     Name of resource used in routing
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Full name of the class that handles this resource
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        ///     Operations to allow
        /// </summary>
        public Operations Operations { get; set; }

        /// <summary>
        ///     Source resource is a owned by the linked resource and will be deleted when the owned resource is deleted.
        /// </summary>
        public bool IsBidirectionalLink { get; set; }
    }
}
