/*
 * Handles custom actions from the connection editor, but only when the driver is "gbq"; for any
 * other driver it returns an empty, successful response. Execute branches on the changed property
 * name. "signin" returns a Google OAuth consent URL. "getrefreshtoken" exchanges the pasted
 * confirmation code for a token, encrypts and stores the refresh token, then loads catalogs.
 * "validatekeyfile" loads catalogs. "databases" fills an empty Catalog list. Every branch collects
 * property updates into one Response with a success flag and messages. Each catalog lookup sets
 * the Catalog property to "1" for the duration of the call and restores the caller's value in a
 * finally block.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Exceptions;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.OAuth;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Windows;
using Garvovex.Connectors.Odbc.DataContracts;
using Garvovex.Connectors.Odbc.Services;
using Autofac.Features.AttributeFilters;

using System.Net;

namespace Garvovex.Connectors.Odbc.JSON.Commands
{
    public class CustomExecuteCommand : IConnectorCommand
    {
        private readonly IConnectionPropertiesFactory _connectionPropertiesFactory;
        private readonly IPropertiesEditingAdapter _propertiesEditingAdapter;
        private readonly IEditorController _connectionEditorController;
        private readonly SDK.Common.Services.ISourceMetadataService _sourceMetadataService;
        private readonly EnvironmentManager _environmentManager;
        private readonly IOAuthHelper _authHelper;

        /// <summary>
        /// The editor controller is resolved by the Autofac key "ConnectionEditorController"; the
        /// other dependencies are resolved by type.
        /// </summary>
        public CustomExecuteCommand(IConnectionPropertiesFactory connectionPropertiesFactory, IPropertiesEditingAdapter propertiesEditingAdapter, [KeyFilter("ConnectionEditorController")]IEditorController connectionEditorController, SDK.Common.Services.ISourceMetadataService sourceMetadataService, EnvironmentManager environmentManager, IOAuthHelper authHelper)
        {
            _connectionPropertiesFactory = connectionPropertiesFactory;
            _propertiesEditingAdapter = propertiesEditingAdapter;
            _connectionEditorController = connectionEditorController;
            _sourceMetadataService = sourceMetadataService;
            _environmentManager = environmentManager;
            _authHelper = authHelper;
        }

        /// <summary>
        /// Reply sent back to the editor: property updates to apply, plus an optional URL for the
        /// client to open; success and both messages are carried by the Info base.
        /// </summary>
        [DataContract]
        internal class Response : Info
        {
            public Response(List<PropertyUpdateInfo> propertyUpdateInfoList, string redirectURL, bool success, string errorMessage, string detailErrorMessage)
                : base (errorMessage, detailErrorMessage, success)
            {
                UpdateInfoList = propertyUpdateInfoList;
                RedirectURL = redirectURL;
            }

            [DataMember(Name = "updateInfoList")]
            public List<PropertyUpdateInfo> UpdateInfoList
            {
                get;
                set;
            }

            [DataMember(Name = "redirectURL")]
            public string RedirectURL { get; set; }
        }

        /// <summary>
        /// Shape of the JSON reply from the token endpoint, with member names taken from the
        /// standard OAuth 2.0 token response; only RefreshToken is read here.
        /// </summary>
        [DataContract]
        public class RefreshTokenResponse
        {
            /// <summary>
            /// Gets or sets the access token used to access the API.
            /// </summary>
            /// <value>The access token used to access the API</value>
            [DataMember(Name = "access_token")]
            public string AccessToken { get; set; }

            /// <summary>
            /// Gets or sets the refresh token used to refresth the access token.
            /// </summary>
            /// <value>The refresh token to refresh the access token.</value>
            [DataMember(Name = "refresh_token")]
            public string RefreshToken { get; set; }

            /// <summary>
            /// Gets or sets the amount of time before the access token will expire.
            /// The lifetime in seconds of the access token.
            /// </summary>
            /// <value>The amount of time in seconds before the access token expires.</value>
            [DataMember(Name = "expires_in")]
            public string ExpiresIn { get; set; }

            /// <summary>
            /// Gets or sets the type of token.
            /// The access token type provides the client with the information required to successfully utilize the access token to make a protected resource request (along with type-specific attributes).
            /// </summary>
            /// <value>The type of token.</value>
            [DataMember(Name = "token_type")]
            public string TokenType { get; set; }
        }

        public DataContractResponse Execute(ICommandContext commandContext, ICommandRequestParameters requestParameters)
        {
            // The request parameters must be CustomExecuteCommandParameters; with any other type
            // the cast yields null and the next use of parameters throws.
            var parameters = requestParameters as CustomExecuteCommandParameters;
            var message = string.Empty;
            var detailErrorMessage = string.Empty;
            var success = true;
            // Validation runs before any branch, so every action works on a property set that has
            // already passed ValidateConnectionParameters.
            var connectionProperties = (OdbcConnectionProperties)_connectionPropertiesFactory.CreateFromJson(parameters.JsonString, parameters.UserId, parameters.CredentialsConnectionString);
            ValidateConnectionParameters.Validate(connectionProperties);
            string redirectURL = null;
            var propertyUpdateInfos = new List<PropertyUpdateInfo> { };

            // Only the "gbq" driver has custom actions; other drivers and unknown property names
            // fall through to the final response with no updates and success true.
            if (connectionProperties.Driver.Value == "gbq")
            {
                // A missing resource is replaced by an empty string before conversion; both values
                // are used in the consent URL and in the token request body.
                var ClientId = OdbcMetadataUtils.DeobfuscateGbqKey(ConnectionResources.gbq_ClientId ?? string.Empty);
                var ClientSecret = OdbcMetadataUtils.DeobfuscateGbqKey(ConnectionResources.gbq_ClientSecret ?? string.Empty);
                
                // The out-of-band redirect URI makes the consent page display a code that the user
                // then pastes in. Enabling "getrefreshtoken" lets them submit it. This branch
                // returns at once with success true and the window-blocked message text.
                if (parameters.ChangedPropertyName == "signin")
                {
                    propertyUpdateInfos.Add(new BooleanAttributePropertyUpdateInfo("getrefreshtoken", "isEnabled", true));
                    redirectURL = $"https://accounts.google.com/o/oauth2/auth?response_type=code&client_id={ClientId}&redirect_uri=urn:ietf:wg:oauth:2.0:oob&scope=https%3a%2f%2fwww.googleapis.com%2fauth%2fbigquery";
                    message = LocalizableResources.Authentication_Window_Blocked_Message;
                    return new Response(propertyUpdateInfos, redirectURL, success, message, detailErrorMessage); ;
                }
                else if (parameters.ChangedPropertyName == "getrefreshtoken")
                {
                    // This update is added before the code is checked, so the button is disabled
                    // again whatever the outcome.
                    propertyUpdateInfos.Add(new BooleanAttributePropertyUpdateInfo("getrefreshtoken", "isEnabled", false));
                    var confirmationCode = connectionProperties.GetStringValue("confirmationCode");
                    // With no code, no request is made; the reply carries the failure message plus
                    // the button update.
                    if (string.IsNullOrEmpty(confirmationCode))
                    {
                        success = false;
                        message = LocalizableResources.CustomExecuteCommand_Execute_EmptyConfirmationCode;
                    }
                    else
                    {
                        var url = "https://www.googleapis.com/oauth2/v4/token";
                        // The body follows the form-encoded authorization_code grant and reuses
                        // the same client id and redirect URI as the signin URL.
                        var body = $"code={confirmationCode}&client_id={ClientId}&client_secret={ClientSecret}&redirect_uri=urn:ietf:wg:oauth:2.0:oob&grant_type=authorization_code";

                        var request = WebRequest.Create(url);
                        // The proxy is set only when UseProxy is true; otherwise WebRequest keeps
                        // its default proxy setting.
                        if (connectionProperties.GetBoolValue("UseProxy"))
                        {
                            request.Proxy = GetProxy(connectionProperties);
                        }
                        request.Method = "POST";
                        request.ContentType = "application/x-www-form-urlencoded";
                        var data = Encoding.UTF8.GetBytes(body);
                        // ContentLength is the UTF-8 byte count, not the string length; for
                        // example a two-byte character in the code adds 2 here.
                        request.ContentLength = data.Length;
                        try
                        {
                            // The body is written inside the try, so a connection failure while
                            // writing is reported like any other WebException.
                            using (var stream = request.GetRequestStream())
                            {
                                stream.Write(data, 0, data.Length);
                                stream.Flush();
                            }
                            // GetResponse throws WebException when the endpoint answers with an
                            // error status, so only successful replies are parsed here.
                            using (var reader = new StreamReader(request.GetResponse().GetResponseStream()))
                            {
                                var actual = reader.ReadToEnd();
                                var deserializedResult = JsonUtils.ParseJson<RefreshTokenResponse>(actual);
                                // The refresh token is encrypted before it leaves this method. It
                                // is both returned to the editor and written into
                                // connectionProperties, so the catalog lookup that follows uses
                                // the new token.
                                var encriptedToken = _authHelper.EncryptToken(deserializedResult.RefreshToken);
                                var field = new StringAttributePropertyUpdateInfo("encrypted_refresh_token", "value", encriptedToken);
                                propertyUpdateInfos.Add(field);
                                connectionProperties.SetValue("encrypted_refresh_token", encriptedToken);
                            }

                            // The lookup sits inside the try, so its failures, including the
                            // no-catalog exception, become the reply message.
                            UpdateGbqDatabases(commandContext, connectionProperties, propertyUpdateInfos);
                        }
                        catch (WebException e)
                        {
                            success = false;
                            // ProtocolError means the server replied with an error body. That body
                            // is read so that an OAuth "invalid_grant" error, a rejected or
                            // expired code, gets a localized message; other errors keep the
                            // exception text.
                            if (e.Status == WebExceptionStatus.ProtocolError)
                            {
                                using (var reader = new StreamReader(e.Response.GetResponseStream()))
                                {
                                    string actualError = reader.ReadToEnd();
                                    message = actualError.Contains("invalid_grant") ? LocalizableResources.CustomExecuteCommand_Execute_InvalidConfirmationCode : e.Message;
                                }
                            }
                            else
                            {
                                message = e.Message;
                            }
                        }
                        catch (Exception e)
                        {
                            success = false;
                            message = e.Message;
                        }
                    }
                }
                else if (parameters.ChangedPropertyName == "validatekeyfile")
                {
                    try
                    {
                        // Reloads catalogs with the current key file settings; any exception,
                        // including the one for zero catalogs, becomes the reply message.
                        UpdateGbqDatabases(commandContext, connectionProperties, propertyUpdateInfos);
                    }
                    catch (Exception e)
                    {
                        success = false;
                        message = e.Message;
                    }
                }
                else if (parameters.ChangedPropertyName == "databases")
                {
                    var token = connectionProperties.GetStringValue("encrypted_refresh_token");
                    var path = connectionProperties.GetStringValue("KeyFilePath");
                    // Catalogs are loaded only when a refresh token or a key file path is present,
                    // and only while the Catalog list is still empty, so a filled list is not
                    // fetched again.
                    if (!string.IsNullOrEmpty(token) || !string.IsNullOrEmpty(path))
                    {
                        var property = connectionProperties.GetConnectionProperty("Catalog");
                        if (property.InputOptions.Items.Count == 0)
                        {
                            var value = property.Value;
                            // Catalog is set to "1" only for the duration of the lookup; the
                            // finally block restores the saved value on success and on failure.
                            property.Value = "1";
                            try
                            {
                                var catalogs = _sourceMetadataService.GetContainerNames(connectionProperties, commandContext.EngineCallContext)?.ToArray();
                                // The current Catalog value stays selected; if it is null, the
                                // first returned name is used. For example, with value null and
                                // catalogs ["a","b"], val is "a".
                                var val = value ?? (catalogs.Length > 0 ? catalogs[0] : null);
                                var propertyInfo = PropertyUpdateInfoFactory.CreateSelectListUpdate("Catalog", catalogs?.Select(d => new NameValuePair(d)).ToList(), val);
                                propertyUpdateInfos.Add(propertyInfo);
                                if (val != null)
                                {
                                    // Besides choosing the selected entry in the list, an explicit
                                    // value update sets Catalog itself.
                                    var catalogProperty = PropertyUpdateInfoFactory.CreateValueUpdate("Catalog", val);
                                    propertyUpdateInfos.Add(catalogProperty);
                                }
                            }
                            catch (Exception e)
                            {
                                success = false;
                                // The localized summary goes in message and the raw exception text
                                // in detailErrorMessage.
                                message = LocalizableResources.CustomExecuteCommand_Execute_GBQ_CanNotLoadCatalogs;
                                detailErrorMessage = e.Message;
                            }
                            finally
                            {
                                property.Value = value;
                            }
                        }
                    }
                }
            }
            // Common reply for every path except signin, carrying whatever updates and messages
            // were collected.
            return new Response(propertyUpdateInfos, redirectURL, success, message, detailErrorMessage);
        }

        /// <summary>
        /// Fetches container names with Catalog temporarily set to "1" and restores the old value
        /// even if the call throws. It then adds a select-list update with the first name selected.
        /// With exactly one name, that name is also set as the Catalog value. For example, ["p1"]
        /// gives a list plus value p1, while ["p1","p2"] gives only the list. With zero names it
        /// throws InvalidConnectionPropertiesException after the list update has already been
        /// added; callers catch this and report it as a failure.
        /// </summary>
        private void UpdateGbqDatabases(ICommandContext commandContext, OdbcConnectionProperties properties, List<PropertyUpdateInfo> propertyUpdateInfos)
        {
            var property = properties.GetConnectionProperty("Catalog");
            var value = property.Value;
            property.Value = "1";
            string[] catalogs = null;
            try
            {
                catalogs = _sourceMetadataService.GetContainerNames(properties, commandContext.EngineCallContext)?.ToArray();
            }
            finally
            {
                property.Value = value;
            }
            var val = catalogs != null && catalogs.Length > 0 ? catalogs[0] : null;
            var propertyInfo = PropertyUpdateInfoFactory.CreateSelectListUpdate("Catalog", catalogs.Select(d => new NameValuePair(d)).ToList(), val);
            propertyUpdateInfos.Add(propertyInfo);
            if (catalogs.Length == 1)
            {
                var catalogProperty = PropertyUpdateInfoFactory.CreateValueUpdate("Catalog", catalogs[0]);
                propertyUpdateInfos.Add(catalogProperty);
            }
            else if (catalogs.Length == 0)
            {
                throw new InvalidConnectionPropertiesException(LocalizableResources.CustomExecuteCommand_Execute_GBQ_HasNotAnyCatalogs);
            }
        }

        /// <summary>
        /// Builds the proxy from ProxyHost and an integer ProxyPort, with ProxyUid and ProxyPwd as
        /// its network credentials.
        /// </summary>
        private static IWebProxy GetProxy(OdbcConnectionProperties connectionProperties)
        {
            var proxyHost = connectionProperties.GetStringValue("ProxyHost");
            var proxyPort = ConnectionPropertiesUtils.GetIntPropertyValue(connectionProperties, "ProxyPort");
            var proxyUsername = connectionProperties.GetStringValue("ProxyUid");
            var proxyPassword = connectionProperties.GetStringValue("ProxyPwd");
            return new WebProxy(proxyHost, proxyPort)
            {
                Credentials = new NetworkCredential(proxyUsername, proxyPassword)
            };
        }
    }
}
