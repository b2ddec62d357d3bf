namespace Garvovex.Connectors.Odbc
{
    /// <summary>
    /// The keys and values of an engine connection string: a value in braces, with "}}" standing
    /// for '}', holds the text inside (e.g. {a;b}}c} is a;b}c).
    /// </summary>
    public static class ConnectionStringParser
    {
        public static string Decode(string value)
        {
            if (value == null || value.Length < 2 || value[0] != '{' || value[value.Length - 1] != '}')
            {
                return value;
            }
            return value.Substring(1, value.Length - 2).Replace("}}", "}");
        }
    }
}
