/*
 * Lists request kinds named after XML for Analysis rowsets.
 */
using System.Xml.Serialization;

namespace XMLA.Core.RequestModel
{
    public enum RequestType
    {
        
        /// <summary>
        /// Values are implicit, so inserting or reordering members renumbers later ones.
        /// </summary>
        DISCOVER_DATASOURCES,
        DISCOVER_PROPERTIES,
        DBSCHEMA_CATALOGS,
        MDSCHEMA_CUBES,
        MDSCHEMA_DIMENSIONS,
        MDSCHEMA_HIERARCHIES,
        MDSCHEMA_MEASURES,
        MDSCHEMA_MEMBERS,
        MDSCHEMA_SETS,
        MDSCHEMA_LEVELS,
        MDSCHEMA_FUNCTIONS

        
    }
}
