namespace APIConnectorInterfaces
{
	public interface IConnectorContext
	{
		/// <summary>
		/// The top level variant 
		/// </summary>
		eProductVariant ProductVariant { get; }
		/// <summary>
		/// The subtype of the connector
		/// </summary>
		eConnectorVariant ConnectorVariant { get; }
		/// <summary>
		/// Flags that describe the host that runs the connector.
		/// </summary>
		bool IsInStandalone { get; }
		bool IsInSense { get; }
		bool IsGrpc { get; }
	}
	public enum eProductVariant
    {
        Standalone,
        QCS,
        QSEoK,
        QSEoW,
    }
    public enum eConnectorVariant
    {
        Standalone,
        Metadata,
        WSP,
	}
}
