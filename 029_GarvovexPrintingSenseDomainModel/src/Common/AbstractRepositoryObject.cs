/*
 * Serves as the base for repository objects. Identity and audit properties stay abstract for
 * subclasses to store, and SchemaPath is concrete. Value equality and a matching hash are defined
 * over these five properties, and derived classes such as EngineServiceSettings build their own
 * Equals and GetHashCode on top of them.
 */
using System;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Model.Interfaces;

namespace Garvovex.Printing.Sense.Domain.Model.Common
{
    [DataContract]
    public abstract class AbstractRepositoryObject : IAbstractRepositoryObject
    {
        [DataMember(Name = "id")]
        public abstract Guid ID { get; set; }

        [DataMember(Name = "createdDate")]
        public abstract DateTime CreatedDate { get; set; }

        [DataMember(Name = "modifiedDate")]
        public abstract DateTime ModifiedDate { get; set; }

        [DataMember(Name = "modifiedByUserName")]
        public abstract string ModifiedByUserName { get; set; }

        [DataMember(Name = "schemaPath")]
        public string SchemaPath { get; set; }

        /// <summary>
        /// Does no null check on other. The object overload screens out null first, and a subclass
        /// that calls this directly must do the same.
        /// </summary>
        protected bool Equals(AbstractRepositoryObject other)
        {
            return ID.Equals(other.ID)
                   && CreatedDate.Equals(other.CreatedDate)
                   && ModifiedDate.Equals(other.ModifiedDate)
                   && string.Equals(ModifiedByUserName, other.ModifiedByUserName)
                   && string.Equals(SchemaPath, other.SchemaPath);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires an exact runtime type match, so a derived instance never equals an instance
            // of its base or of a sibling type.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((AbstractRepositoryObject)obj);
        }

        public override int GetHashCode()
        {
            // Multiplies and XORs over the same five fields that Equals compares, so equal objects
            // hash alike. Unchecked lets the products wrap instead of throwing in a checked build.
            unchecked
            {
                var hashCode = ID.GetHashCode();
                hashCode = (hashCode * 397) ^ CreatedDate.GetHashCode();
                hashCode = (hashCode * 397) ^ ModifiedDate.GetHashCode();
                hashCode = (hashCode * 397) ^ (ModifiedByUserName != null ? ModifiedByUserName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (SchemaPath != null ? SchemaPath.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
