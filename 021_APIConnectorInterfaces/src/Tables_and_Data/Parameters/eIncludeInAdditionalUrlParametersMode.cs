/*
 * None comes first, so a default-initialised field of this type holds None.
 */
namespace APIConnectorInterfaces.Tables_and_Data.Parameters
{
    public enum eIncludeInAdditionalUrlParametersMode
    {
        None,
        DontInclude,
        OnlyIncludeIfNotDefault,
        Always
    }
}
