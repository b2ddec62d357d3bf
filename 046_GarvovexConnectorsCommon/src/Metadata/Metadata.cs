using Garvovex.Connectors.Common.DataContracts;
using Sdk = Garvovex.Connectors.SDK.Common;

namespace Garvovex.Connectors.Common.Metadata
{
    public interface IConnectionProperties : Sdk.Metadata.IConnectionProperties
    {
        /// <summary>
        /// Declared with "new" so callers of this interface get this SDK's Property type rather
        /// than the base one.
        /// </summary>
        new Property GetConnectionProperty(string name);
    }

    public class SourceInfoMetadata : Sdk.Metadata.SourceInfoMetadata
    {
    }

    /// <summary>The connector's ConnectorMetadata.xml (see the new SDK's).</summary>
    public class ConnectorMetadata : Sdk.Metadata.ConnectorMetadata
    {
    }
}
