namespace Garvovex.Connectors.Odbc.DataContracts
{
    /// <summary>
    /// Form of the user name sent for single sign-on; the default is GarvovexId.
    /// </summary>
    public enum SSOUserNameFormat
    {
        GarvovexId = 0,
        UPN = 1,
        UserName = 2
    }
}
