/*
 * Accepts a connector ID only if it equals, ignoring case, one of six fixed storage connector IDs,
 * including "MockStorageConnector"; nothing in the class changes the list.
 */
using System.Collections.Generic;
using System.Linq;
using APIConnectorInterfaces.Interfaces;

namespace Garvovex.Connectors.WebPackage.QWC
{
	public class QvWebStorageProviderFilter : IConnectorFilter
	{
		#region Constants

		private readonly IList<string> WHITELISTED_CONNECTOR_IDs = new List<string>{
			"DropboxConnector",
			"AmazonS3Connector",
			"OneDriveConnectorV2",
			"GoogleDriveConnector",
			"FileTransferConnector",
			"MockStorageConnector",
		};
		#endregion

		#region IConnectorFilter Implementation
		public bool Allow(string connectorId)
		{
			return WHITELISTED_CONNECTOR_IDs.Any(id => string.Compare(id, connectorId, ignoreCase: true) == 0);
		}
		#endregion

	}
}
