/*
 * Accepts only "TwitterConnector", plus "ReferenceConnector" when the constructor flag is set,
 * matched exactly and case-sensitively, so "twitterconnector" is refused.
 */
using System.Linq;
using APIConnectorInterfaces.Interfaces;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public class TwitterFilter : IConnectorFilter
    {
		#region Fields

		private readonly string[] WHITE_LIST = new string[] { "TwitterConnector" };

		#endregion

		#region Constructors

		public TwitterFilter(bool allowReferenceConnector)
		{
			if (allowReferenceConnector)
			{
				WHITE_LIST = WHITE_LIST.ToList().Concat(new string[]
				{
					"ReferenceConnector",
				}).ToArray();
			}
		}

		#endregion
		#region IConnectorFilter Implementation

		public bool Allow(string connectorId)
        {
            return WHITE_LIST.Contains(connectorId);
        }

        #endregion
    }
}
