/*
 * Describes a published bundle as a data contract: title, description, tags, reload and publish
 * times, and where it was published, each under a camelCase JSON name.
 */
using Garvovex.Connectors.Common.DataContracts;
using System;
using System.Runtime.Serialization;

namespace Garvovex.Connectors.DataMarket.JSON.DataContracts
{
    [DataContract]
    public class BundleInfo
    {
        [DataMember(Name = "title")]
        public string Title { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(Name = "tags")]
        public string[] Tags { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so an absent value leaves DateTime's default.
        /// </summary>
        [DataMember(Name = "reloadDate")]
        public DateTime ReloadDate { get; set; }

        [DataMember(Name = "publishedDate")]
        public DateTime PublishedDate { get; set; }

        [DataMember(Name = "publishedTo")]
        public string PublishedTo { get; set; }
    }
}
