/*
 * Represents a named stream record with an owner, custom property values and tags, serialized
 * under DataContract names. The constructor leaves neither list nor Name null, but Owner starts
 * null. Equality and hashing use only the base comparison plus Name, so owner, tags and custom
 * properties affect neither.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    [DataContract, Resource(Name = "Stream", FullName = "Stream")]
    public class Stream : AbstractRepositoryObject
    {
        /// <summary>
        /// The empty lists let callers add tags or custom properties straight away. Owner is not
        /// assigned here and stays null until it is set.
        /// </summary>
        public Stream()
        {
            this.ID = new Guid();
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = "";
            this.CustomProperties = new List<CustomPropertyValue>();
            this.Name = "";
            this.Tags = new List<Tag>();
        }

        #region IDescriptor Members
        [InCondensed]
        [DataMember( Name = "id" )]
        public override Guid ID { get; set; }

        [DataMember( Name = "createdDate" )]
        public override DateTime CreatedDate { get; set; }

        [DataMember( Name = "modifiedDate" )]
        public override DateTime ModifiedDate { get; set; }

        [DataMember( Name = "modifiedByUserName" )]
        public override string ModifiedByUserName { get; set; }
        #endregion

        #region IStream Members
        [DataMember(Name = "customProperties")]
        public List<CustomPropertyValue> CustomProperties { get; set; }

        [DataMember(Name = "owner")]
        public User Owner { get; set; }

        [InCondensed]
        [DataMember( Name = "name" )]
        public string Name { get; set; }

        [DataMember(Name = "tags")]
        public List<Tag> Tags { get; set; }
        #endregion

        #region Equality members
        /// <summary>
        /// Returns false for null or an object of another type. Name is compared null-safely and
        /// ordinally, so two streams that match in the base comparison but are named "Sales" and
        /// "sales" are unequal.
        /// </summary>
        public override bool Equals( object obj )
        {
            Stream stream = obj as Stream;

            if ( stream != null &&
                 base.Equals( (AbstractRepositoryObject)stream ) &&
                 ( this.Name != null ? this.Name.Equals( stream.Name ) : stream.Name == null ) )
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Consistent with Equals: a null Name adds 0, which leaves just the base hash; otherwise
        /// the name's hash times 397 is XORed in.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() ^
                 ( this.Name != null ? this.Name.GetHashCode() : 0 ) * 397;
        }
        #endregion
    }
}
