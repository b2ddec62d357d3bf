namespace Garvovex.Connectors.SFDC.DataContracts
{
    /// <summary>
    /// Values of the "authenticator" connection property, read without case: UserPass logs in with
    /// user name, password and token; the others go through OAuth.
    /// </summary>
    public enum AuthenticationMode
    {
        Salesforce,
        UserPass,
        OAuth,
    }
}
