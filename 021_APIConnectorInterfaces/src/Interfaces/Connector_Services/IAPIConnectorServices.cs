/*
 * Defines the services the host hands to a connector. These are factories for plain HTTP, OAuth1
 * and OAuth2 helpers, plus access to environment, encryption, cache, data conversion, settings,
 * logging, call tracking and OAuth2 token caching. The refresh-token OAuth2 helper needs an
 * IOAuth2ImplementationRefreshToken, while the variant without refresh takes only the
 * isRunningInSense flag.
 */
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Tables_and_Data.Parameters;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using System;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public interface IAPIConnectorServices
    {
        IHttpHelper GetHttpHelper(bool logErrorsInternally);

        IOAuth1APIHelper GetOAuth1APIHelper(IOAuth1Implementation oAuth1Implementation);

        IOAuth2APIHelper GetOAuth2APIHelperNoRefreshToken(bool isRunningInSense);

        IOAuth2WithRefreshTokenAPIHelper GetOAuth2WithRefreshTokenAPIHelper(bool isRunningInSense,IOAuth2ImplementationRefreshToken oauthImpl);

        IEnvironment Environment { get;}
        
        IEncryptor ParamEncryptor { get;}
        ICache Cache { get; }

        IDataHelper DataHelper { get; }

        ISettingsStorer Settings { get; }

        IQwcLogger Logger { get; }

        IAPIUsageTracker APICallTracker { get;}

        IOAuth2AccessTokenCachingService OAuth2AccessTokenCachingService { get; }

        /// <summary>
        /// The two in-memory stores differ in scope: this one is per connector and user, the next
        /// is shared across the whole connector.
        /// </summary>
        IInMemoryStore ConnectorAndUserScopedInMemoryStore { get; }

        IInMemoryStore ConnectorWideInMemoryStore { get; }


        /// <summary>
        /// Each creator takes a string and returns an ISerialisationService. The two creators are
        /// split by the same scopes as the in-memory stores.
        /// </summary>
        Func<string,ISerialisationService> GetConnectorAndUserScopedSerializationServiceCreator{ get; }

        Func<string,ISerialisationService> GetConnectorScopedSerializationServiceCreator { get; }

        /// <summary>
        /// Shows a user balloon to the user
        /// </summary>
        /// <param name="message"></param>
        void AttemptToShowUserBalloon(string message);
    }
}
