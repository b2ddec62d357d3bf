/*
 * Defines the AppAvailability data contract, which links an App, an AppDataSegment and a
 * ServerNodeConfiguration and carries a Hash string. Equality rests on the base comparison plus
 * Hash alone, and GetHashCode mixes the same two parts. As a result, two records that differ only
 * in their linked objects compare equal.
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
    /// Registered through the Resource attribute as AppAvailability, and only ID is tagged
    /// InCondensed.
    /// </summary>
    [DataContract]
    [Resource(Name = "AppAvailability", FullName = "AppAvailability")]
    public class AppAvailability : AbstractRepositoryObject
    {
        /// <summary>
        /// Id
        /// </summary>
        [InCondensed]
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
        /// ServerNodeConfiguration
        /// </summary>
        [DataMember(Name = "serverNodeConfiguration")]
        public ServerNodeConfiguration ServerNodeConfiguration { get; set; }

        /// <summary>
        /// App
        /// </summary>
        [DataMember(Name = "app")]
        public App App { get; set; }

        /// <summary>
        /// AppDataSegment
        /// </summary>
        [DataMember(Name = "appDataSegment")]
        public AppDataSegment AppDataSegment { get; set; }

        /// <summary>
        /// Hash
        /// </summary>
        [DataMember(Name = "hash")]
        public string Hash { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public AppAvailability()
        {
            // The constructor sets only the base members and Hash. ServerNodeConfiguration, App
            // and AppDataSegment start as null, so callers must check them before use.
            ID = new Guid();
            CreatedDate = DateTimeUtilities.SQLMinValue;
            ModifiedDate = DateTimeUtilities.SQLMinValue;
            ModifiedByUserName = "";
            Hash = "";
        }

        /// <summary>
        /// Object equality check
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // A null argument or any object that is not an AppAvailability becomes null here and
            // ends at return false.
            var item = obj as AppAvailability;
            // Hash is the only member checked after base.Equals. A null Hash equals only another
            // null Hash, and an empty string equals only an empty string.
            if (item != null)
                if (base.Equals(item))
                    return Hash == null ? item.Hash == null : Hash.Equals(item.Hash);
            return false;
        }

        public override int GetHashCode()
        {
            // Hash contributes its string hash times 397, or 0 when null, XOR-ed onto the base
            // hash. This matches the two parts Equals uses.
            return base.GetHashCode() ^
                    // ReSharper disable NonReadonlyFieldInGetHashCode
                    ((Hash != null ? Hash.GetHashCode() : 0) * 397);
                    // ReSharper restore NonReadonlyFieldInGetHashCode
        }
    }
}
