/*
 * Represents a tag as a repository record whose only field beyond the common ones is Name. The
 * constructor sets Name to empty, and Equals and GetHashCode extend the base-class result with
 * Name alone.
 */
using System;
using System.Runtime.Serialization;

using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    [DataContract, Resource(Name = "Tag", FullName = "Tag")]
    public class Tag : AbstractRepositoryObject
    {
        public Tag()
        {
            this.ID = new Guid();
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = "";
            this.Name = "";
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

        #region ITag Members
        [InCondensed]
        [DataMember( Name = "name" )]
        public string Name { get; set; }
        #endregion

        #region Equality members
        /// <summary>
        /// Returns false for null or non-Tag input. Otherwise Name must match null-safely and
        /// ordinally, so "Urgent" and "urgent" count as different tags.
        /// </summary>
        public override bool Equals( object obj )
        {
            Tag tag = obj as Tag;

            if ( tag != null &&
                 base.Equals( (AbstractRepositoryObject)tag ) &&
                 ( this.Name != null ? this.Name.Equals( tag.Name ) : tag.Name == null ) )
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// With a null Name the result is just the base hash, since 0 * 397 is 0; with a name, its
        /// hash times 397 is XORed in.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() ^
                 ( this.Name != null ? this.Name.GetHashCode() : 0 ) * 397;
        }
        #endregion
    }
}
