/*
 * Casing options for single sign-on names; CaseSensitive, being zero, is the default value.
 */
namespace Garvovex.Connectors.Odbc.DataContracts
{
    public enum SSOCasing
    {
        CaseSensitive = 0,
        UpperCase = 1,
        LowerCase = 2
    }
}
