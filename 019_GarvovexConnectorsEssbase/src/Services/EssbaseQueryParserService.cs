/*
 * Cleans up a script query and wraps it as a single-table descriptor named MDX_result, marking the
 * metadata as loaded together with the data.
 */
using System;
using System.Text.RegularExpressions;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SDK.Common.Services;

namespace Garvovex.Connectors.Essbase.Services
{
    public class EssbaseQueryParserService : IQueryParserService
    {
        public SourceQueryDescriptor Parse(ISourceConnection sourceConnection, string query, GarvovexView.Qvx.QvxLibrary.EngineCallContext engineCallContext, GetTableMetadataParameters tableMetadataParameters)
        {
            query = query.Trim().Trim(';');
            // For "SQL SELECT x\nFROM y;", the outer trim drops the semicolon, this removes "SQL
            // ", and the next step turns the newline into one space.
            query = Regex.Replace(query, "^sql\\s", "", RegexOptions.IgnoreCase);
            query = Regex.Replace(query, @"\s", " ");

            var descriptor = SourceQueryDescriptor.CreateSingleTableDescriptor(query, "MDX_result");
            descriptor.MetadataLoadedWithData = true;

            return descriptor;
        }
    }
}
