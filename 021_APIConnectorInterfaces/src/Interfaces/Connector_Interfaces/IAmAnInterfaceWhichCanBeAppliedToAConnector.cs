namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    /// <summary>
    /// Marks the optional interfaces that a connector may implement beside IAPIConnector.
    /// </summary>
    public interface IAmAnInterfaceWhichCanBeAppliedToAConnector
    {
    }
}
