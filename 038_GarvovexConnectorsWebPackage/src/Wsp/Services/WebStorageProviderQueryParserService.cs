/*
 * Turns a load-statement query into a descriptor for a binary file table. It extracts the file
 * path and file name from the query text and throws a QVX invalid-query reply when that fails.
 */
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SDK.Common.Utilities;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.WebPackage.Wsp.Services
{
    public class WebStorageProviderQueryParserService : IQueryParserService
    {
        public SourceQueryDescriptor Parse(ISourceConnection sourceConnection, string query, EngineCallContext engineCallContext, GetTableMetadataParameters tableMetadataParameters = null)
        {
            var parseResult = LoadFileStatementParserUtils.ExtractFileInfo(query);
            if (!parseResult.Success)
            {
                // The error reply carries the QVX_INVALID_QUERY result and the full query text, so
                // the engine reports which statement could not be read.
                throw new QvxPleaseSendReplyException(QvxResult.QVX_INVALID_QUERY, $"Invalid query: {query}");
            }

            return SourceQueryDescriptor.CreateBinaryFileTableDescriptor(query, parseResult.FilePath, parseResult.FileName);
        }
    }
}
