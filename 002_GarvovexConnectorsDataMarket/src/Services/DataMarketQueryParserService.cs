/*
 * Turns a query into a single-table SourceQueryDescriptor. Helpers.QueryParser decides the path.
 * For a legacy query, the column names are read from the first CSV row of a live response capped
 * by a LimitedStreamReader; otherwise they come straight from the parser's columns. Every column
 * becomes a FieldInfo tagged with the parsed table name, in order, and
 * DataMarketConnectorDataReader later uses that order as field positions.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Services;
using Garvovex.Connectors.Common.Source;
using Garvovex.Connectors.Common;
using Garvovex.Connectors.Parse;
using Garvovex.Connectors.Parse.CSV;
using Garvovex.Connectors.Parse.Data;
using Garvovex.Connectors.Parse.Streaming;
using GarvovexView.Qvx.QvxLibrary;
using Property = Garvovex.Connectors.Common.DataContracts.Property;
using FieldInfo = Garvovex.Connectors.Common.DataContracts.FieldInfo;

namespace Garvovex.Connectors.DataMarket.Services
{
    public class DataMarketQueryParserService : IQueryParserService
    {
        private readonly Helpers helpers;
        public DataMarketQueryParserService(
            Helpers helpers
        )
        {
            this.helpers = helpers;
        }

        public SourceQueryDescriptor Parse(ISourceConnection sourceConnection, string query)
        {
            // Our column metadata fetch queries the data source.  Therefore, it is 
            // critical that no data beyond a predefined limit is read.

            LimitedStreamReader limitedReader = null;
            string[] columnNames = new string[0];
            FieldInfo[] fieldDescriptors = new FieldInfo[0];
            Helpers.QueryParser qp = new Helpers.QueryParser(query);
            if (qp.legacy)
            {
                // The flag is set before the request, so it stays set even if the fetch below
                // fails.
                qp.has_made_preview_request = true;
                // Only fetch the first line of data and read the field names.
                try
                {

                    Property p = sourceConnection.ConnectionProperties.GetConnectionProperty("jwt");
                    string jwt = p == null ? null : p.Value;
                    // The suffix "&rowlimit=0" is passed along with the query and the token, and
                    // only the header row is read from the response.
                    Stream stream = helpers.CreateResponse(query, "&rowlimit=0", jwt);

                    using (limitedReader = new LimitedStreamReader(stream, 10000))
                    {
                        CsvReader reader = new CsvReader(limitedReader, ',', '"');
                        columnNames = reader.ReadRow().ToArray();
                    }
                }
                catch (System.Exception ex)
                {
                    // Failures are rethrown only when the reader exists and stayed within its
                    // limit. When the limit was hit, or the response call failed before the reader
                    // was made, the error is swallowed and the descriptor gets no fields.
                    if (limitedReader != null && !limitedReader.IsLimitExceed)
                    {
                        throw new ParserException("Error retrieving all field names from the table: " + ex.Message, ex);
                    }
                }
            }
            else
            {
                columnNames = qp.columns;
            }
            fieldDescriptors = columnNames.Select(x => new FieldInfo(x,qp.tablename, null, null)).ToArray();
            var sourceQueryDescriptor = SourceQueryDescriptor.CreateSingleTableDescriptor(
                query,
                qp.tablename, fieldDescriptors);


            return sourceQueryDescriptor;
        }

        public SourceQueryDescriptor Parse()
        {
            throw new System.NotImplementedException();
        }
    }
}
