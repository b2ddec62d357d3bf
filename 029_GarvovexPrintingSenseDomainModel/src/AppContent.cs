/*
 * Defines AppContent, a data contract tying an App to a list of StaticContentReference entries
 * together with two size figures, MaxFileSize and RemainingLibrarySpace. The constructor prepares
 * an empty reference list and leaves App null. Equality and hashing look only at the base
 * comparison and the two size figures.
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
    /// <summary>
    /// The Resource Name is Content while FullName is the dotted App.Content. ID, MaxFileSize and
    /// RemainingLibrarySpace are tagged InCondensed.
    /// </summary>
    [DataContract]
    [Resource(Name = "Content", FullName = "App.Content")]
    public class AppContent : AbstractRepositoryObject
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
        /// App
        /// </summary>
        [DataMember(Name = "app")]
        public App App { get; set; }

        /// <summary>
        /// References
        /// </summary>
        [DataMember(Name = "references")]
        public List<StaticContentReference> References { get; set; }

        /// <summary>
        /// MaxFileSize
        /// </summary>
        [InCondensed]
        [DataMember(Name = "maxFileSize")]
        public long MaxFileSize { get; set; }

        /// <summary>
        /// RemainingLibrarySpace
        /// </summary>
        [InCondensed]
        [DataMember(Name = "remainingLibrarySpace")]
        public long RemainingLibrarySpace { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public AppContent()
        {
            ID = new Guid();
            CreatedDate = DateTimeUtilities.SQLMinValue;
            ModifiedDate = DateTimeUtilities.SQLMinValue;
            ModifiedByUserName = "";
            // References starts empty so entries can be added directly, but its contents never
            // affect Equals. Both long members are left at 0 and App stays null.
            References = new List<StaticContentReference>();
        }

        /// <summary>
        /// Object equality check
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            var item = obj as AppContent;
            // After base.Equals, only MaxFileSize and RemainingLibrarySpace decide. Two contents
            // with the same sizes but different App or References compare equal if the base check
            // passes.
            if (item != null)
                if (base.Equals(item))
                    if (MaxFileSize.Equals(item.MaxFileSize))
                        return RemainingLibrarySpace.Equals(item.RemainingLibrarySpace);
            // Reached for null, for a non-AppContent object, or when the base check or either size
            // differs.
            return false;
        }

        public override int GetHashCode()
        {
            // Each long's hash times 397 is XOR-ed in. For a long between 0 and 2^31 - 1 the hash
            // is the value itself, so MaxFileSize 10 adds 3970.
            return base.GetHashCode() ^
                    // ReSharper disable NonReadonlyFieldInGetHashCode
                    MaxFileSize.GetHashCode() * 397 ^
                    RemainingLibrarySpace.GetHashCode() * 397;
                    // ReSharper restore NonReadonlyFieldInGetHashCode
        }
    }
}
