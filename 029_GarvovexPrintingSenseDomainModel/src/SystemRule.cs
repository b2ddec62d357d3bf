/*
 * Describes a rule record with a category, a type, a name, the rule text, a resource filter, a
 * numeric Actions value, a comment, a Disabled flag, a context, a seed id and a version, plus
 * tags. The constructor fills every string and the tags list so that none is null. Equals and
 * GetHashCode cover the base fields and every rule field except Tags, so two rules that differ
 * only in their tags compare equal and share a hash.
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
    [DataContract, Resource(Name = "SystemRule", FullName = "SystemRule")]
    public class SystemRule : AbstractRepositoryObject
    {
        /// <summary>
        /// Type defaults to "Custom", and RuleContext defaults to BothSelneTroAndQMC. A rule
        /// built without setting these carries those values when serialized. SeedId and Version
        /// start at their zero values.
        /// </summary>
        public SystemRule()
        {
            this.ID = new Guid();
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = "";

            this.Category = "";
            this.Type = "Custom";
            this.Name = "";
            this.Rule = "";
            this.ResourceFilter = "";
            // Actions starts at 0 and Disabled at false.
            this.Actions = 0;
            this.Comment = "";
            this.Disabled = false;
            this.RuleContext = RuleContextEnum.BothSelneTroAndQMC;
            this.SeedId = new Guid();
            this.Version = 0;
            // Tags starts as an empty list and takes no part in equality or hashing, so adding
            // tags changes neither.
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

        #region ISystemRule Members
        [InCondensed]
        [DataMember( Name = "category" )]
        public string Category { get; set; }

        [InCondensed]
        [DataMember( Name = "type" )]
        public string Type { get; set; }

        [InCondensed]
        [DataMember( Name = "name" )]
        public string Name { get; set; }

        [InCondensed]
        [DataMember( Name = "rule" )]
        public string Rule { get; set; }

        [InCondensed]
        [DataMember( Name = "resourceFilter" )]
        public string ResourceFilter { get; set; }

        [InCondensed]
        [DataMember( Name = "actions" )]
        public long Actions { get; set; }

        [InCondensed]
        [DataMember( Name = "comment" )]
        public string Comment { get; set; }

        [InCondensed]
        [DataMember(Name="disabled")]
        public bool Disabled { get; set; }

        /// <summary>
        /// Unlike the text fields and flags above, RuleContext is not marked InCondensed; neither
        /// are SeedId, Version or Tags.
        /// </summary>
        [DataMember( Name = "ruleContext" )]
        public RuleContextEnum RuleContext { get; set; }

        [DataMember(Name="seedId")]
        public Guid SeedId { get; set; }

        /// <summary>
        /// Version is an int that Equals compares exactly, so two copies of one rule with different
        /// versions are unequal.
        /// </summary>
        [DataMember(Name="version")]
        public int Version { get; set; }

        [DataMember(Name = "tags")]
        public List<Tag> Tags { get; set; }
        #endregion

        #region Equality members
        /// <summary>
        /// Returns false at once for null or any object that is not a SystemRule; otherwise the
        /// &amp;&amp; chain stops at the first mismatch. Every string field follows the null-safe
        /// pattern: two nulls match, a null never matches "", and non-null values compare ordinally
        /// and case-sensitively, so Type "Custom" differs from "custom".
        /// </summary>
        public override bool Equals( object obj )
        {
            SystemRule systemRule = obj as SystemRule;

            if ( systemRule != null &&
                  base.Equals( (AbstractRepositoryObject)systemRule ) &&
                  ( this.Category == null ? systemRule.Category == null : this.Category.Equals( systemRule.Category ) ) &&
                  ( this.Type == null ? systemRule.Type == null : this.Type.Equals( systemRule.Type ) ) &&
                  ( this.Name == null ? systemRule.Name == null : this.Name.Equals( systemRule.Name ) ) &&
                  ( this.Rule == null ? systemRule.Rule == null : this.Rule.Equals( systemRule.Rule ) ) &&
                  ( this.ResourceFilter == null ? systemRule.ResourceFilter == null : this.ResourceFilter.Equals( systemRule.ResourceFilter ) ) &&
                  this.Actions.Equals( systemRule.Actions ) &&
                  ( this.Comment == null ? systemRule.Comment == null : this.Comment.Equals( systemRule.Comment ) ) &&
                  this.Disabled.Equals( systemRule.Disabled ) &&
                  this.RuleContext.Equals( systemRule.RuleContext ) &&
                  this.SeedId.Equals( systemRule.SeedId ) &&
                  this.Version.Equals( systemRule.Version ) )
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Follows the same field list as Equals: each term is the field's hash times 397, XORed
        /// into the base hash, and a null string contributes 0. For example, the Disabled term is
        /// true.GetHashCode() * 397 = 1 * 397 = 397 when set, and 0 * 397 = 0 when clear.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() ^
                    ( this.Category != null ? this.Category.GetHashCode() : 0 ) * 397 ^
                    ( this.Type != null ? this.Type.GetHashCode() : 0 ) * 397 ^
                    ( this.Name != null ? this.Name.GetHashCode() : 0 ) * 397 ^
                    ( this.Rule != null ? this.Rule.GetHashCode() : 0 ) * 397 ^
                    ( this.ResourceFilter != null ? this.ResourceFilter.GetHashCode() : 0 ) * 397 ^
                    this.Actions.GetHashCode() * 397 ^
                    ( this.Comment != null ? this.Comment.GetHashCode() : 0 ) * 397 ^
                    this.Disabled.GetHashCode() * 397 ^
                    this.RuleContext.GetHashCode() * 397 ^
                    this.SeedId.GetHashCode() * 397 ^
                    this.Version.GetHashCode() * 397;
        }
        #endregion
    }
}
