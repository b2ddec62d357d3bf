/*
 * Declares conversions from JSON, XML documents and XmlNode sets into DataTables, plus
 * JSON-to-XML, column and row edits, and string helpers. Methods that take Selector sets build
 * columns from them. The JSON overloads accept an optional function that patches awkward keys
 * before conversion.
 */
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.Tables_and_Data.Sels;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public interface IDataHelper
    {

        /// <summary>
        /// Creates an empty data table that is null filled.
        /// </summary>
        /// <param name="colNames"></param>
        DataTable CreateEmptyDataTable(params string[] colNames);

        /// <summary>
        /// Applies DataTypeInfo to the columns named as keys in the dictionary.
        /// </summary>
        void SetKnownColumnTypes(DataTable dt, Dictionary<string, DataTypeInfo> columnNameToDataTypeInfo);

        DataTable CreateDataTable(IEnumerable<Selector> selectors, bool addDefaultRow = false);

        /// <summary>
        /// xPathOfTable picks which part of the JSON becomes the table.
        /// </summary>
        DataTable ConvertJsonToDataTable(string json,string xPathOfTable,Func<string,string> troublesomeJSONKeyPatcher = null);
        DataTable ConvertJsonDirectlyToDataTable(string json);

        /// <summary>
        /// Both JToken methods map ODataV4JsonColumn definitions to columns, capped at maxRowCount
        /// rows. The collection variant also names an ID column and a collection column.
        /// </summary>
        DataTable ConvertJTokenDirectlyToDataTable(IList<ODataV4JsonColumn> columns,JToken jToken,int maxRowCount);

        DataTable ConvertJTokenCollectionDirectlyToDataTable(IList<ODataV4JsonColumn> columns, string idColumnName, string collectionColumnName, JToken jToken,int maxRowCount);

        DataTable ConvertJsonToDataTable(string json,Func<string,string> troublesomeJSONKeyPatcher = null);

        XmlDocument ConvertJsonToXml(string json,Func<string,string> troublesomeJSONKeyPatcher = null,string xmlElement = "DATA");


        /// <summary>
        /// Unlike ConvertJsonToXml, this version takes no key patcher; both name the element "DATA"
        /// by default.
        /// </summary>
        XmlDocument ConvertJsonToXmlV2(
           string json,
          
           string xmlElement = "DATA");


        DataTable ConvertXmlDocToDataTable(XmlDocument doc);

        DataTable ConvertToDataTable(IEnumerable<XmlNode> nodes, IEnumerable<Selector> selectors, XmlNamespaceManager xmlNamespaceManager = null);

     




        /// <summary>
        /// Selectors default to null here, unlike ConvertToDataTable, where they are required.
        /// </summary>
        DataTable AutoConvertToDataTable(IEnumerable<XmlNode> nodes, IEnumerable<Selector> selectors = null);



        DataTable FlattenToDataTable(IEnumerable<XmlNode> list);


        void RemoveColumns(DataTable dt,params string[] colNames);

        void SetAllRowValues(DataTable dt,string columnName,object columnValue);

        string EncodeJsString(string input);

        string ConvertToJsonObject(string json, string jsonProp);
    }
}
