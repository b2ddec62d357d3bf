using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.Odbc
{
    /// <summary>The keys and values of an engine connection string, as QvxConnection parses them.</summary>
    public static class ConnectionStringParser
    {
        public static string Decode(string value)
        {
            return QvxConnection.Decode(value);
        }
    }
}
