/*
 * A plain data-contract carrier for the static-content fields that StaticContentReference and
 * TempContent also expose through IStaticContentReferenceBase, without their extra members. It
 * declares no constructor, so its strings start null and Size starts at 0 rather than the -1 those
 * types set. It adds no Equals or GetHashCode of its own, so comparison falls to the base class.
 */
using System;
using System.Runtime.Serialization;

using Garvovex.Printing.Sense.Domain.Model.Common;

namespace Garvovex.Printing.Sense.Domain.Model
{
    [DataContract]
    public class StaticContentReferenceBase : AbstractRepositoryObject, IStaticContentReferenceBase
    {
        #region IDescriptor Members
        [DataMember(Name="id")]
        public override Guid ID { get; set; }

        [DataMember(Name = "createdDate")]
        public override DateTime CreatedDate { get; set; }

        [DataMember(Name = "modifiedDate")]
        public override DateTime ModifiedDate { get; set; }

        [DataMember(Name = "modifiedByUserName")]
        public override string ModifiedByUserName { get; set; }
        #endregion

        #region IStaticContentReferenceBase Members
        /// <summary>
        /// These DataMember names match the ones StaticContentReference and TempContent use for the
        /// same fields, so the shared part of each serialized form uses the same keys.
        /// </summary>
        [DataMember(Name="dataLocation")]
        public string DataLocation { get; set; }

        [DataMember(Name = "blobId")]
        public Guid BlobId { get; set; }

        [DataMember( Name = "size" )]
        public long Size { get; set; }

        [DataMember(Name="fileName")]
        public string FileName { get; set; }

        [DataMember( Name = "staticContentDataType" )]
        public StaticContentDataTypeEnum StaticContentDataType { get; set; }

        [DataMember(Name="logicalPath")]
        public string LogicalPath { get; set; }

        [DataMember(Name="externalPath")]
        public string ExternalPath { get; set; }

        [DataMember( Name = "cachePolicy" )]
        public CachePolicyEnum CachePolicy { get; set; }

        [DataMember(Name="serveOptions")]
        public long ServeOptions { get; set; }
        #endregion
    }
}
