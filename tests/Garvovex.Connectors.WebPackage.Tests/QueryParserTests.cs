using System.Collections.Generic;
using System.Linq;
using APIConnectorInterfaces.Implementations;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.WebPackage;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.WebPackage.Services;
using GarvovexView.Qvx.QvxLibrary;
using Xunit;

namespace Garvovex.Connectors.WebPackage.Tests
{
    public class QueryParserTests
    {
        /// <summary>
        /// Builds a connection whose only property is sourceType; the parser in the second test
        /// reads the source id from it to choose between file loads and table selects.
        /// </summary>
        private static WebPackageConnectorSourceConnection Source(string sourceId)
        {
            var properties = new ConnectionProperties { PropertiesList = new List<Property> { new Property("sourceType", null) { Value = sourceId } } };
            return new WebPackageConnectorSourceConnection(properties, new NullLogger(), null, null);
        }

        [Fact]
        public void SelectGivesTableFieldsAndWithProperties()
        {
            var parser = new IronyWebPackageQueryParserService(new NullLogger());

            // A bracketed field name loses its brackets but keeps its space, and an empty property
            // value comes back as an empty string rather than being dropped.
            var named = parser.Parse(null, "select id, [file name] FROM ListFiles WITH PROPERTIES (driveId='d1', query='');", EngineCallContext.UnavailableEngineCallContext);
            Assert.Equal("ListFiles", named.TableName);
            Assert.Equal(new[] { "id", "file name" }, named.Fields.Select(f => f.Name));
            Assert.Equal(new[] { "driveId=d1", "query=" }, named.TableProperties.Select(p => p.Name + "=" + p.Value));
            Assert.True(named.MetadataLoadedWithData);
            Assert.False(named.HasStarSyntaxSpecified);

            // With the star syntax, Fields stays empty instead of listing columns. A statement
            // with no WITH clause gives no table properties.
            var star = parser.Parse(null, "SELECT * FROM ListFiles", EngineCallContext.UnavailableEngineCallContext);
            Assert.True(star.HasStarSyntaxSpecified);
            Assert.Empty(star.Fields);
            Assert.Empty(star.TableProperties);
        }

        [Fact]
        public void FileSourcesGetFileLoadsOthersSelects()
        {
            var parser = new QwcWspQueryParser(new NullLogger());

            // For this source id the statement is parsed as a file load. FilePath keeps its
            // leading backslash, and FileName is the last path segment.
            var file = parser.Parse(Source("File_DropboxConnector"), @"LOAD * FROM [\Reports\sales.csv] (txt, embedded labels)", EngineCallContext.UnavailableEngineCallContext);
            Assert.True(file.IsBinaryFile);
            Assert.Equal(@"\Reports\sales.csv", file.FilePath);
            Assert.Equal("sales.csv", file.FileName);

            var select = parser.Parse(Source("GoogleDriveConnector"), "SELECT id FROM ListFiles", EngineCallContext.UnavailableEngineCallContext);
            Assert.False(select.IsBinaryFile);
            Assert.Equal("ListFiles", select.TableName);
        }

        [Fact]
        public void TableFlagsSurviveTheMetadataFiles()
        {
            // Each table goes through JSON and back as a plain TableInfo, so these checks show
            // that both flags survive serialization. A TableInfo built without flags has neither.
            var check = new QwcTableInfo("CanAuthenticate", isConnectionCheckTable: true).ToJson().ParseJson<TableInfo>();
            var raw = new QwcTableInfo("GetRawFile", isRawTable: true).ToJson().ParseJson<TableInfo>();

            Assert.True(TableHelper.IsConnectionCheckTable(check));
            Assert.False(TableHelper.IsRawTable(check));
            Assert.True(TableHelper.IsRawTable(raw));
            Assert.False(TableHelper.IsConnectionCheckTable(new TableInfo("ListFiles")));
        }
    }
}
