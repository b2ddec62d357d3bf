/*
 * Declares AppComponent, a data contract implementing IAppComponent that holds a name, an engine
 * object id, a content hash, a size and a link to its App.
 */
using System;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    /// <summary>
    /// There is no constructor here, so the strings and App start null, ID starts as the all-zero
    /// Guid, Size starts at 0 and the dates start at default(DateTime) rather than SQLMinValue.
    /// Equals and GetHashCode are not overridden, so whatever AbstractRepositoryObject provides
    /// applies. No Resource or InCondensed attributes are applied.
    /// </summary>
    [DataContract]
    public class AppComponent : AbstractRepositoryObject, IAppComponent
    {
        /// <summary>
        /// Id
        /// </summary>
        [DataMember(Name = "id")]
        public override Guid ID { get; set; }

        /// <summary>
        /// CreatedDate
        /// </summary>
        [DataMember(Name = "createdDate")]
        public override DateTime CreatedDate { get; set; }

        /// <summary>
        /// ModifiedDate
        /// </summary>
        [DataMember(Name = "modifiedDate")]
        public override DateTime ModifiedDate { get; set; }

        /// <summary>
        /// ModifiedByUserName
        /// </summary>
        [DataMember(Name = "modifiedByUserName")]
        public override string ModifiedByUserName { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// EngineObjectId
        /// </summary>
        [DataMember(Name = "engineObjectId")]
        public string EngineObjectId { get; set; }

        /// <summary>
        /// App
        /// </summary>
        [DataMember(Name = "app")]
        public App App { get; set; }

        /// <summary>
        /// ContentHash
        /// </summary>
        [DataMember(Name = "contentHash")]
        public string ContentHash { get; set; }

        /// <summary>
        /// Size
        /// </summary>
        [DataMember(Name = "size")]
        public long Size { get; set; }
    }
}
