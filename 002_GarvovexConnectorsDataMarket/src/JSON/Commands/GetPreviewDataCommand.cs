/*
 * Produces preview rows for a query. It builds connection properties, reads an optional jwt
 * property from the resulting source connection, fetches the query's CSV through
 * Helpers.CreateResponse, and reads it through a length-limited reader. The first preview row
 * holds the column names, and data rows read with a count of 50 follow. The rows are returned
 * under qPreview.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Factories;
using Garvovex.Connectors.Common.JSON;
using Garvovex.Connectors.Parse;
using Garvovex.Connectors.Parse.CSV;
using Garvovex.Connectors.Parse.Data;
using Garvovex.Connectors.Parse.Streaming;

namespace Garvovex.Connectors.DataMarket.JSON.Commands
{
    public class GetPreviewDataCommand : IJsonRequestCommand
    {
        private readonly IConnectionPropertiesFactory _connectionPropertiesFactory;
        private readonly ISourceConnectionFactory _sourceConnectionFactory;
        private readonly Helpers _helpers;

        public GetPreviewDataCommand(IConnectionPropertiesFactory connectionPropertiesFactory, ISourceConnectionFactory sourceConnectionFactory, Helpers helpers)
        {
            _connectionPropertiesFactory = connectionPropertiesFactory;
            _sourceConnectionFactory = sourceConnectionFactory;
            _helpers = helpers;
        }

        public DataContractResponse Execute(string connectionString, string userId, string credentialsConnectionString, string[] userParameters)
        {
            // Declared outside the try so the catch can ask whether the read limit was reached.
            LimitedStreamReader limitedStreamReader = null;

            // The first user parameter is the SELECT text that QueryParser parses.
            string sql = userParameters[0];
            List<PreviewDataRow> previewDataRows = new List<PreviewDataRow>();

            // create the connection string
            ConnectionProperties connectionProperties = _connectionPropertiesFactory.CreateFromConnectionString(connectionString, userId, credentialsConnectionString);

            // create the source connection
            var sourceConnection = _sourceConnectionFactory.Create(connectionProperties);

            var jwtProperty = sourceConnection.ConnectionProperties.GetConnectionProperty("jwt");
            var jwt = jwtProperty == null ? null : jwtProperty.Value;

            try
            {
                // get the data stream
                Stream stream = _helpers.CreateResponse(sql, null, jwt);

                // A limit of 10000 keeps a large CSV response from being read in full.
                using (limitedStreamReader = new LimitedStreamReader(stream, 10000))
                {
                    // Fields are comma-separated and quoted with double quotes.
                    var csvReader = new CsvReader(limitedStreamReader, ',', '"');
                    var tableMetadata = new HierarchicalTableMetadata(sql);

                    Dictionary<string, int> dic = new Dictionary<string, int>();

                    // add the header row
                    int i = 0;
                    foreach (var name in csvReader.ReadRow())
                    {
                        tableMetadata.Fields.Add(new HierarchicalFieldMetadata(name));
                        // A repeated header name makes Add throw, and that error is reported as a
                        // ParserException.
                        dic.Add(name, i);
                        i++;
                    }
                    // The header names become the first preview row, ahead of the data rows.
                    previewDataRows.Add(new PreviewDataRow(tableMetadata.Fields.ConvertAll(x => x.Name)));

                    // read the remaining rows
                    foreach (string[] fields in csvReader.ReadRows(50))
                    {
                        previewDataRows.Add(new PreviewDataRow(fields.ToList()));
                    }
                }
            }
            catch (System.Exception e)
            {
                // Errors caused by reaching the read limit are swallowed, so the rows gathered so
                // far are returned. Errors before the reader exists, such as a failed web request,
                // are reported as processing errors.
                if (limitedStreamReader == null || !limitedStreamReader.IsLimitExceed)
                {
                    // there was a processing error
                    throw (new ParserException("Error retrieving preview data from the table: " + e.Message, e));
                }
            }

            // Also reached after a swallowed limit error, returning the rows gathered so far.
            return new Response(previewDataRows);
        }

        [DataContract]
        private class Response : DataContractResponse
        {
            public Response(IEnumerable<PreviewDataRow> rows)
            {
                // Rows are copied into an array, and the response sets Success to true.
                Rows = rows.ToArray();
                Success = true;
            }

            [DataMember(Name = "qPreview")]
            internal PreviewDataRow[] Rows { get; set; }
        }
    }
}
