using System;
using System.Globalization;
using Garvovex.Connectors.Essbase.Properties;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;


namespace Garvovex.Connectors.Essbase.Services
{
    /// <summary>
    /// Test connection Service performs the following tests and provide a status message:
    ///
    /// Validation of the XMLA server address, port and data source,
    /// then a connection with the XMLA server and authentication
    ///     
    /// </summary>
    public class EssbaseTestConnectionService : ITestConnectionService
    {
        /// <summary>
        /// Test connection
        /// </summary>
        /// <param name="properties">The properties</param>
        /// <param name="message">Common message on the result of the test</param>
        /// <param name="detailMessage">Detailed message on teh result of the test</param>
        /// <returns>bool representing success/failure of the test</returns>
        public bool Test(IConnectionProperties properties, out string message, out string detailMessage, GarvovexView.Qvx.QvxLibrary.EngineCallContext engineCallContext)
        {
            // Field checks run before any network call, so an invalid address or port fails fast
            // without contacting the server.
            message = ValidateConnectionProperties(properties, out detailMessage);

            if (message != null)
            {
                return false;
            }

            // Only reached when every field is valid; TryConnect sets both message outputs on
            // failure.
            if (!TryConnect(properties, out message, out detailMessage))
            {
                return false;
            }

            message = Garvovex.Connectors.SDK.Common.Properties.LocalizableResourcesUI.ConnectionTestSuccessMessage;
            return true;
        }
        
        /// <summary>
        /// Returns a localized error text, or null when server and port are usable. Properties must
        /// be a ConnectionProperties, or the casts throw.
        /// </summary>
        public string TestForGettingDataSources(IConnectionProperties properties)
        {
            // A host is accepted only if Uri.CheckHostName recognises it as a DNS name or
            // IPv4/IPv6 address; anything else is treated like an empty value.
            var propertyValue = (Uri.CheckHostName(((ConnectionProperties)properties).GetStringValue("xmlaServerAddress", null)) != UriHostNameType.Unknown)
                ? ((ConnectionProperties)properties).GetStringValue("xmlaServerAddress", null)
                : null;

            if (string.IsNullOrEmpty(propertyValue))
            {
                return LocalizableResourcesUI.EssbaseTestConnectionService_ValidateConnectionProperties_Server_is_not_valid_or_empty;
            }

            propertyValue = ((ConnectionProperties)properties).GetStringValue("xmlaServerPort", null);

            if (string.IsNullOrEmpty(propertyValue))
            {
                return LocalizableResourcesUI.EssbaseTestConnectionService_ValidateConnectionProperties_Port_is_empty;
            }

            ushort temp;

            // NumberStyles.None rejects signs, spaces and separators; ushort accepts 0 to 65535,
            // so "65536", "-1" and " 80" fail while "0" passes.
            if(!ushort.TryParse(propertyValue, NumberStyles.None, CultureInfo.InvariantCulture, out temp))
            {
                return LocalizableResourcesUI.EssbaseTestConnectionService_ValidateConnectionProperties_Port_is_not_valid;
            }

            return null;
        }

        /// <summary>
        /// Validate Connection Properties
        /// </summary>
        /// <param name="properties">Connection properties</param>
        /// <param name="detailMessage">detailed message from the validation</param>
        /// <returns>The validation error message, or null if valid</returns>
        private string ValidateConnectionProperties(IConnectionProperties properties, out string detailMessage)
        {
            detailMessage = null;

            //check 1: server name valid
            var response = TestForGettingDataSources(properties);
            if (response != null)
                return response;

            //check 2: data source
            var propertyValue = ((ConnectionProperties)properties).GetStringValue("dataSource", null);
            // Only an empty string fails; a missing value (null) passes this check.
            if (propertyValue == "")
            {
                return LocalizableResourcesUI.EssbaseTestConnectionService_ValidateConnectionProperties_Data_source_is_empty;
            }

            return null;
        }

        /// <summary>
        /// Try and connect to xmla 
        /// </summary>
        /// <param name="properties">Connection properties</param>
        /// <param name="message">Common message on the result of the test</param>
        /// <param name="detailMessage">Detailed message on teh result of the test</param>
        /// <returns>True if connection was successful, otherwise false</returns>
        private bool TryConnect(IConnectionProperties properties, out string message, out string detailMessage)
        {
            message = null;
            detailMessage = null;

            try
            {
                // Listing databases is the cheapest real round trip that proves both reachability
                // and authentication; the result is discarded.
                EssbaseMetadataUtils.GetDatabases(properties);

                return true;
            }
            catch (Exception exception)
            {
                // Credential failures are told apart only by the word "Unauthorized" in the
                // exception text; any other error shows its raw message with no detail.
                if (exception.Message.Contains("Unauthorized"))
                {
                    message = LocalizableResourcesUI.EssbaseTestConnectionService_TryConnect_Credentials_are_not_valid;
                    detailMessage = exception.Message;
                }
                else
                {
                    message = exception.Message;
                }
            }

            return false;
        }
    }
}
