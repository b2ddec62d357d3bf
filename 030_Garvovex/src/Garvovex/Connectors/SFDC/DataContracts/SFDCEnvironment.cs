namespace Garvovex.Connectors.SFDC.DataContracts
{
    /// <summary>
    /// Values of the "sfEnvironment" connection property: Production signs in at the login host,
    /// Sandbox at the test host.
    /// </summary>
    public enum SFDCEnvironment
    {
        Production,
        Sandbox,
    }
}
