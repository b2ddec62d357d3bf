/*
 * Tests an XMLA client against a local SOAP listener. The listener builds each reply from the
 * request text and records every request so the test can inspect it. The facts cover discovery
 * with its request type and restrictions, preview execution that asks for a schema and then for
 * rows, padding of missing cells, connection release across repeated executes, and the mapping of
 * SOAP faults to XMLARequestProcessingException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using XMLA.Core.ResponseModel;
using XMLA.Core.XMLAService;
using Xunit;

namespace XMLATests
{
    public class XMLAServiceTests
    {
        /// <summary>
        /// The fault text is escaped twice: XML parsing gives &amp;lt;Sales&amp;gt;, and the
        /// expected message "Cube &lt;Sales&gt; not found" shows that the client unescapes it once
        /// more.
        /// </summary>
        private const string Fault = "<SOAP-ENV:Fault><faultcode>SOAP-ENV:Client</faultcode><faultstring>Cube &amp;lt;Sales&amp;gt; not found</faultstring></SOAP-ENV:Fault>";

        /// <summary>
        /// The sql:field values become column captions. For example, [Year].[Year].[MEMBER_CAPTION]
        /// turns into "Year.Year" and [Measures].[Sales] into "Measures.Sales".
        /// </summary>
        private const string Schema =
            "<xsd:schema><xsd:complexType name=\"rowset\"><xsd:sequence><xsd:element name=\"row\" type=\"row\"/></xsd:sequence></xsd:complexType>" +
            "<xsd:complexType name=\"row\"><xsd:sequence>" +
            "<xsd:element name=\"C0\" type=\"xsd:string\" sql:field=\"[Year].[Year].[MEMBER_CAPTION]\"/>" +
            "<xsd:element name=\"C1\" type=\"xsd:double\" sql:field=\"[Measures].[Sales]\"/>" +
            "</xsd:sequence></xsd:complexType></xsd:schema>";

        [Fact]
        public void Discover_SendsRequestTypeAndRestrictions_AndReadsRowset()
        {
            // The reply is the data-source row when the request names DISCOVER_DATASOURCES, and
            // otherwise two dimension rows. Only Year is expected back, so the row with
            // DIMENSION_TYPE 2 is left out.
            using (var server = new SoapListener(request => request.Contains("DISCOVER_DATASOURCES")
                       ? SoapListener.Rowset("Discover", "<row><DataSourceName>Essbase</DataSourceName><DataSourceInfo>Provider=Essbase;Data Source=local</DataSourceInfo></row>")
                       : SoapListener.Rowset("Discover",
                           "<row><DIMENSION_NAME>Year</DIMENSION_NAME><DIMENSION_TYPE>1</DIMENSION_TYPE></row>" +
                           "<row><DIMENSION_NAME>Measures</DIMENSION_NAME><DIMENSION_TYPE>2</DIMENSION_TYPE></row>")))
            {
                var service = new XMLAService("127.0.0.1", server.Port, "admin", "secret");

                var dataSource = service.GetDataSources().Single();
                var dimensions = service.GetDimensions(dataSource.DataSourceInfo, "Basic", "Sample");

                Assert.Equal("Essbase", dataSource.DataSourceName);
                Assert.Equal(new[] { "Year" }, dimensions.Select(d => d.DimensionName));
                // Requests[1] is the second request, the dimension discovery. It must carry the
                // cube restriction and the DataSourceInfo from the first reply.
                Assert.Contains("<RequestType>MDSCHEMA_DIMENSIONS</RequestType>", server.Requests[1]);
                Assert.Contains("<CUBE_NAME>Basic</CUBE_NAME>", server.Requests[1]);
                Assert.Contains("<DataSourceInfo>Provider=Essbase;Data Source=local</DataSourceInfo>", server.Requests[1]);
            }
            // The fifth argument is read without regard to case: "True" gives https and "false"
            // gives http.
            Assert.StartsWith("https://", new XMLAService("h", "1", "u", "p", "True").Url);
            Assert.StartsWith("http://", new XMLAService("h", "1", "u", "p", "false").Url);
        }

        [Fact]
        public void PreviewExecute_ReadsSchemaThenRows_PadsMissingCellsAndStopsAtLimit()
        {
            using (var server = new SoapListener(request => SoapListener.Rowset("Execute",
                       request.Contains("<Content>Schema</Content>") ? Schema
                           : "<row><C0>2023</C0><C1>5</C1></row><row><C1>7</C1></row><row><C0>2025</C0><C1>9</C1></row>")))
            {
                var service = new XMLAService("127.0.0.1", server.Port, null, null);

                // Limit 2 out of three rows. The second row lacks C0, so its first cell is padded
                // with "".
                var result = service.PreviewExecute("Sample", "SELECT {[Measures].[Sales]} ON COLUMNS FROM Sample.Basic", 2);
                var rows = result.Rows.ToList();

                Assert.Equal(new[] { "Year.Year", "Measures.Sales" }, result.Columns.Select(c => c.Caption));
                Assert.Equal(2, rows.Count);
                Assert.Equal(new[] { "2023", "5" }, rows[0].Cells);
                Assert.Equal(new[] { "", "7" }, rows[1].Cells);
                // Index 0 is the schema request, so the statement is checked on the data request
                // that follows it.
                Assert.Contains("<Statement>SELECT {[Measures].[Sales]} ON COLUMNS FROM Sample.Basic</Statement>", server.Requests[1]);
            }
        }

        [Fact]
        public void Execute_RowWithoutItsLastCells_GetsEmptyCellsForThem()
        {
            using (var server = new SoapListener(request => SoapListener.Rowset("Execute", "<row><C0>2023</C0></row><row><C0>2024</C0><C1>5</C1></row>")))
            {
                var service = new XMLAService("127.0.0.1", server.Port, null, null);
                var columns = new List<Column> { new Column { Name = "C0" }, new Column { Name = "C1" } };

                var rows = service.Execute("Sample", "SELECT", columns, false).ToList();

                // The first row has no C1, so the missing trailing cell is padded with "".
                Assert.Equal(new[] { "2023", "" }, rows[0].Cells);
                Assert.Equal(new[] { "2024", "5" }, rows[1].Cells);
            }
        }

        [Fact]
        public void Execute_ReadToItsEnd_ReleasesTheConnection_SoLaterExecutesAnswer()
        {
            using (var server = new SoapListener(request => SoapListener.Rowset("Execute", "<row><C0>2023</C0><C1>5</C1></row>")))
            {
                var service = new XMLAService("127.0.0.1", server.Port, null, null);
                var columns = new List<Column> { new Column { Name = "C0" }, new Column { Name = "C1" } };

                // Two connections to one host are allowed: a response left open blocks the third request.
                var reads = Task.Run(() => Enumerable.Range(0, 4).Select(i => service.Execute("Sample", "SELECT", columns, false).ToList()).ToList());

                Assert.True(reads.Wait(TimeSpan.FromSeconds(20)), "a later execute never answered");
                Assert.All(reads.Result, rows => Assert.Equal(new[] { "2023", "5" }, Assert.Single(rows).Cells));
            }
        }

        [Fact]
        public void SoapFault_BecomesXMLARequestProcessingException_ForDiscoverAndExecute()
        {
            using (var server = new SoapListener(request => Fault))
            {
                var service = new XMLAService("127.0.0.1", server.Port, "admin", "wrong");

                // Discover faults surface with the fault string, unescaped, as the exception
                // message.
                Assert.Equal("Cube <Sales> not found", Assert.Throws<XMLARequestProcessingException>(() => service.GetCatalogs("Sample")).Message);
                Assert.Throws<XMLARequestProcessingException>(() => service.ExecuteSchema("Sample", "SELECT"));
                // ToList enumerates the rows, so the fault surfaces whether Execute throws when
                // called or while it is being read.
                Assert.Throws<XMLARequestProcessingException>(() => service.Execute("Sample", "SELECT", null, false).ToList());
            }
        }
    }
}
