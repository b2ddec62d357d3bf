namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    /// <summary>
    /// Marks a connector whose calls do not all go through the standard HTTP helper.
    /// </summary>
    public interface IUseNonStandardHTTPCalls : IAmAnInterfaceWhichCanBeAppliedToAConnector
    {
    }
}
