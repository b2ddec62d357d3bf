/*
 * Holds an EngineService record as a data-contract object with custom property values, engine
 * service settings, a server node configuration and tags. The constructor creates empty
 * CustomProperties and Tags lists and a new EngineServiceSettings, but leaves
 * ServerNodeConfiguration null. Equals and GetHashCode rely entirely on the base class after a
 * type check.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    [DataContract]
    [Resource(Name = "EngineService", FullName = "EngineService")]
    public class EngineService : AbstractRepositoryObject
    {
        [DataMemberAttribute(Name = "id")]
        [InCondensed]
        public override Guid ID { get; set; }

        [DataMemberAttribute(Name = "createdDate")]
        public override DateTime CreatedDate { get; set; }

        [DataMemberAttribute(Name = "modifiedDate")]
        public override DateTime ModifiedDate { get; set; }

        [DataMemberAttribute(Name = "modifiedByUserName")]
        public override string ModifiedByUserName { get; set; }

        [DataMemberAttribute(Name = "customProperties")]
        public List<CustomPropertyValue> CustomProperties { get; set; }

        [DataMemberAttribute(Name = "settings")]
        public EngineServiceSettings Settings { get; set; }

        /// <summary>
        /// ServerNodeConfiguration is not set in the constructor, so it is null until assigned, and
        /// code that reads it must handle null.
        /// </summary>
        [DataMemberAttribute(Name = "serverNodeConfiguration")]
        public ServerNodeConfiguration ServerNodeConfiguration { get; set; }

        [DataMemberAttribute(Name = "tags")]
        public List<Tag> Tags { get; set; }

        #region Methods

        public EngineService()
        {
            ID = new Guid();
            CreatedDate = DateTimeUtilities.SQLMinValue;
            ModifiedDate = DateTimeUtilities.SQLMinValue;
            ModifiedByUserName = "";
            CustomProperties = new List<CustomPropertyValue>();
            Settings = new EngineServiceSettings();
            Tags = new List<Tag>();
        }


        public override bool Equals(object obj)
        {
            var other = obj as EngineService;

            if (other == null)
            {
                return false;
            }

            // None of this class's own members are compared, so two instances with different
            // settings, custom properties or tags are equal whenever the base comparison says so.
            if (!base.Equals(other))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Uses only the base hash, which keeps it consistent with Equals, since Equals also
            // looks at none of this class's own members.
            var hashCode = base.GetHashCode();

            return hashCode;
        }

        #endregion
    }
}
