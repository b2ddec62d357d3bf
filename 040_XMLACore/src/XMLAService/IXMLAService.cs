/*
 * Defines a service holding server connection settings and offering discover calls that return
 * typed row lists plus query calls that return rows or columns; each call takes a data source name
 * first.
 */
using System.Collections.Generic;
using XMLA.Core.ResponseModel;

namespace XMLA.Core.XMLAService {
    public interface IXMLAService {
        string Server { get; set; }
        string Login { get; set; }
        string Password { get; set; }
        string Port { get; set; }
        string Url { get; }
        List<DataSource> GetDataSources();
        /// <summary>
        /// Default argument values such as null here are compiled into callers, so changing a
        /// default only affects code that is rebuilt.
        /// </summary>
        List<Cube> GetCubes(string dataSource, string catalogName = null);
        List<Catalog> GetCatalogs(string dataSource);
        List<Measure> GetMeasures(string dataSource, string cubeName, string catalogName);
        List<Member> GetMembers(string dataSource, string cubeName, string catalogName, string dimensionName, string level);
        List<Level> GetLevels(string dataSource, string cubeName, string catalogName, string dimensionName = null);
        List<Hierarchy> GetHierarchy(string dataSource, string cubeName, string catalogName, string dimensionName);
        List<Function> GetFunctions(string dataSource);
        List<Dimension> GetDimensions(string dataSource, string cubeName, string catalogName);
        IEnumerable<Row> ExecuteData(string dataSource, string mdxStatement, bool isPreview);
        /// <summary>
        /// ExecuteSchema returns the same List&lt;Column&gt; type this method takes as columns.
        /// </summary>
        IEnumerable<Row> Execute(string dataSource, string mdxStatement, List<Column> columns, bool isPreview, int? maxRowCount = null);
        List<Column> ExecuteSchema(string dataSource, string mdxStatement);
        ResultData PreviewExecute(string dataSource, string mdxStatement, int maxRowCount, int maxColumnsCount = -1);
    }
}
