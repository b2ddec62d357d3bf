/*
 * Throw helpers that raise QwcException with a message naming the unsupported source, connection
 * table or table, together with the connector id. They return void, so the compiler does not treat
 * a call as ending the caller's path.
 */
using APIConnectorInterfaces.Exceptions;

namespace Garvovex.Connectors.WebPackage
{
    static public class ExceptionHelper
    {
        static public void ThrowUnsupportedSourceException(string sourceId)
        {
            throw new QwcException($"Unsupported source '{sourceId}'.");
        }
        static public void ThrowUnsupportedConnectionTableException(string connectorId)
        {
            throw new QwcException($"Unsupported connection table for connector '{connectorId}'.");
        }
        static public void ThrowUnsupportedTableException(string connectorId, string tableName)
        {
            throw new QwcException($"Unsupported table '{tableName}' for connector '{connectorId}'.");
        }
    }
}
