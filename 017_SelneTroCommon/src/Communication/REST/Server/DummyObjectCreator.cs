using System;

namespace SelneTro.Common.Communication.REST.Server
{
    /// <summary>
    /// The object creator of a service without stored objects: the deserialized item is the root,
    /// and nothing is merged, checked or dated.
    /// </summary>
    public class DummyObjectCreator : IObjectCreator
    {
        public Guid ItemID { get; set; }

        public object GetRootObject(Type rootType, Guid id, object item = null) => item;

        public void CheckConflicts(Type rootType, object persistedItem, object updatedItem)
        {
        }

        public DateTime GetCreatedDate(object existing) => default(DateTime);

        public void SetCreatedDate(object item, DateTime createdDate)
        {
        }

        public bool IsChild(Type rootType, Type type) => false;

        public bool IsRef(Type rootType, Type type) => false;
    }
}
