/*
 * Decides whether a source, or a single table of it, is allowed, and whether it belongs in add
 * data. Each check has a source-only overload and a source-plus-table overload.
 */
using System.Collections.Concurrent;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.WebPackage.Services;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public interface ISourceFilter
    {
        bool Allow(string sourceId);
        bool Allow(string sourceId, string tableName);

        bool IncludeInAddData(string sourceId);
        bool IncludeInAddData(string sourceId, string tableName);
    }
}
