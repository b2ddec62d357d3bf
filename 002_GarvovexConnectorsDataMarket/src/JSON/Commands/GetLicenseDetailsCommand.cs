/*
 * Reports license details. An optional connection string in the first user parameter is parsed for
 * a jwt entry, and Helpers.GetDataMarketLicenseInfo turns that JWT, or its absence, into details.
 * The classes below carry those details, and their lowercase property names match the JSON read
 * from the repository API.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.JSON;
using Garvovex.Connectors.Common.Utilities;

namespace Garvovex.Connectors.DataMarket.JSON.Commands
{
    public class GetLicenseDetailsCommand : IJsonRequestCommand
    {
        private readonly Helpers helpers;
        public GetLicenseDetailsCommand(Helpers helpers)
        {
            this.helpers = helpers;
        }

        public DataContractResponse Execute(string s, string userId, string credentialsConnectionString, string[] userParameters)
        {
            string connectionString = userParameters.Length >= 1 ? userParameters[0] : string.Empty;
            // A missing or blank first parameter gives an empty dictionary, which leads to the
            // null JWT path.
            var odbcConnectionString = string.IsNullOrWhiteSpace(connectionString) ? new Dictionary<string, string>() : ConnectionStringParser.Parse(connectionString);

            string jwt;
            try
            {
                // A missing key throws KeyNotFoundException, which is caught and treated as no
                // JWT.
                jwt = odbcConnectionString["jwt"];
            }
            catch (KeyNotFoundException)
            {
                jwt = null;
            }

            return new GetLicenseDetailsResponse(helpers.GetDataMarketLicenseInfo(jwt));
        }

    }

    public class DataMarketLicenseTermsAcceptance
    {
        public string id { get; set; }
        public string userName { get; set; }
        public string acceptTime { get; set; }
        public string privileges { get; set; }
    }

    public class DataMarketLicenseDetails
    {
        public string customerID { get; set; }
        public DataMarketLicenseTermsAcceptance termsAcceptance { get; set; }
        public string[] packages { get; set; }
        public string username { get; set; }
        /// <summary>
        /// Filled by Helpers from a separate repository license request after the other details are
        /// obtained.
        /// </summary>
        public string senseSerial { get; set; }
    }

    public class SenseLicenseDetails
    {
        public string serial { get; set; }
    }

    [DataContract]
    public class GetLicenseDetailsResponse : DataContractResponse
    {
        public GetLicenseDetailsResponse(DataMarketLicenseDetails licenseDetails)
        {
            LicenseDetails = licenseDetails;
        }

        /// <summary>
        /// With no Name given, the member is serialized under the property name LicenseDetails.
        /// </summary>
        [DataMember]
        public DataMarketLicenseDetails LicenseDetails { get; set; }
    }
}
