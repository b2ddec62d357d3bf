using System;

namespace SelneTro.Common.Communication.REST.Server
{
    /// <summary>
    /// Builds and checks the objects an update changes, starting from a root type.
    /// </summary>
    public interface IObjectCreator
    {
        Guid ItemID { get; set; }

        // Create the root object that is the starting point for modifications
        object GetRootObject(Type rootType, Guid id, object item = null);

        /// <summary>
        /// Check for potential incompatible changes
        /// </summary>
        /// <param name="rootType">The expected root type</param>
        /// <param name="persistedItem">item as persisted to database, null if not available (e.g. will persist new item)</param>
        /// <param name="updatedItem">item being updated. Allow throws on incompatible changes</param>
        void CheckConflicts(Type rootType, object persistedItem, object updatedItem);

        /// <summary>
        /// The created date is read from the stored item and copied onto the updated one, so it
        /// stays the same across updates.
        /// </summary>
        DateTime GetCreatedDate(object existing);
        void SetCreatedDate(object item, DateTime createdDate);
        /// <summary>
        /// IsChild and IsRef tell whether a type belongs under the root or is only referenced from
        /// it.
        /// </summary>
        bool IsChild(Type rootType, Type type);
        bool IsRef(Type rootType, Type type);
    }
}
