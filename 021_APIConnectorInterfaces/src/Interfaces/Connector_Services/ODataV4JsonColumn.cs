/*
 * Describes one column read from OData v4 JSON: its name, type string, property path, whether it
 * is a navigation property, and for collections the columns inside each item. Instances are built
 * only through Create, which gives an empty child list, or through CreateCollection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using APIConnectorInterfaces.Tables_and_Data;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public class ODataV4JsonColumn
    {
        private readonly string _columnName;
        private readonly string _type;
        private readonly IEnumerable<string> _path;
        private readonly bool _isNavigationProperty;
        private readonly IEnumerable<ODataV4JsonColumn> _collectionColumns;

        public string Name => _columnName;
        public string Type => _type;

        /// <summary>
        /// A column counts as a collection when its type string starts with Collection(, e.g.
        /// Collection(Edm.String).
        /// </summary>
        public bool IsCollection => _type.StartsWith("Collection(");
        /// <summary>
        /// Returns a new read-only copy on each call, so callers cannot change the stored path.
        /// </summary>
        public IEnumerable<string> Path => _path.ToList().AsReadOnly();
        public IEnumerable<ODataV4JsonColumn> CollectionColumns => _collectionColumns;

        public static ODataV4JsonColumn Create(string name, string type, IEnumerable<string> path, bool isNavigationProperty)
        {
            return new ODataV4JsonColumn(name, type, path, isNavigationProperty, new List<ODataV4JsonColumn>());
        }

        public static ODataV4JsonColumn CreateCollection(string name, string type, IEnumerable<string> path, bool isNavigationProperty, IEnumerable<ODataV4JsonColumn> collectionColumns) 
        {
            return new ODataV4JsonColumn(name, type, path, isNavigationProperty, collectionColumns);
        }

        ODataV4JsonColumn(string name, string type, IEnumerable<string> path, bool isNavigationProperty, IEnumerable<ODataV4JsonColumn> collectionColumns)
        {
            this._columnName = name;
            this._type = type;
            this._path = path;
            this._isNavigationProperty = isNavigationProperty;
            this._collectionColumns = collectionColumns;
        }

        /// <summary>
        /// Navigation properties get a trailing asterisk: [Collection]* instead of [Collection].
        /// </summary>
        public string GetCollectionPlaceholder()
        {
            if (!_isNavigationProperty)
            {
                return "[Collection]";
            }

            return "[Collection]*";
        }

        public override string ToString()
        {
            return $"{Name}, ({_type})";
        }
    }
}
