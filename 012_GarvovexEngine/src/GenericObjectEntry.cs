/*
 * Represents one object entry as a tree node: its properties, a sequence of child entries of the
 * same type, and a bookmark entry reference, each kept in a plain backing field rather than the
 * AbstractStructure store.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class GenericObjectEntry : IGenericObjectEntry
    {
        private GenericObjectProperties _property;
        private IEnumerable<GenericObjectEntry> _children;
        private GenericBookmarkEntry _embeddedSnapshotRef;

        [JsonProperty("qProperty")]
        public GenericObjectProperties Property
        {
            get { return _property; }
            set { _property = value; }
        }

        /// <summary>
        /// No constructor sets this field, so Children is null until a value is assigned.
        /// </summary>
        [JsonProperty("qChildren")]
        public IEnumerable<GenericObjectEntry> Children
        {
            get { return _children; }
            set { _children = value; }
        }

        [JsonProperty("qEmbeddedSnapshotRef")]
        public GenericBookmarkEntry EmbeddedSnapshotRef
        {
            get { return _embeddedSnapshotRef; }
            set { _embeddedSnapshotRef = value; }
        }
    }
}
