/*
 * Describes where a connector runs: a product variant, a connector variant and three environment
 * flags. Both enums declare aliases that share a value with an earlier member. For example,
 * Default, Garvovex and Standalone are one eConnectorVariant value, so they cannot be told apart
 * when switching or formatting.
 */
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
        Desktop = Standalone,
        Seashells = QSEoK,
        SeashellsStandalone = QSEoW,
        Qseow = QSEoW,
        K8S = QSEoK,
        K8s = QSEoK,
        GarvovexCloud = QCS,
        WINDOWS,
        BROWSER,
        COMBINED,
        DataPrep,
    }
    public enum eConnectorVariant
    {
        Standalone,
        Metadata,
        WSP,
        Garvovex = Standalone,
        Default = Standalone,
        Sense = Metadata,
        STANDARD = Metadata,
        Source = Metadata,
        Partner = WSP,
        Web = WSP,
        FILE = WSP,
        Integration = WSP,
        StagingDatabaseOnly = WSP,
	}
}
