/*
 * Builds an authentication-information message whose parameter dictionary holds only the values
 * that were actually supplied, and reads three of them back through typed getters. The constructor
 * skips blank strings, null URIs and an empty server node id, but always stores mustAuthenticate.
 * Each getter parses the stored value's ToString text, so a stored bool or Guid and the string
 * form of that value read back the same way. When a key is missing or cannot be parsed, the getter
 * returns a fixed fallback (false, null or Guid.Empty) and does not throw.
 */
using System;
using System.Collections.Generic;

namespace SelneTro.Communication.Communication.Proxy
{
    public class ClientAuthenticationInformation : ClientMessage
    {
        private const string USER_ID = "userId";
        private const string USER_DIRECTORY = "userDirectory";
        private const string TOKEN = "token";
        private const string LOGIN_URI = "loginUri";
        private const string LOGOUT_URI = "logoutUri";
        private const string SERVER_NODE_ID = "serverNodeId";
        private const string MUST_AUTHENTICATE = "mustAuthenticate";

        public bool MustAuthenticate
        {
            get
            {
                // For example, a stored true becomes "True" and parses to true; a missing key or
                // text such as "yes" gives false.
                if (Params.TryGetValue(MUST_AUTHENTICATE, out var mustAuthenticateObject) && bool.TryParse(mustAuthenticateObject.ToString(), out var mustAuthenticate))
                {
                    return mustAuthenticate;
                }

                return false;
            }
        }

        public string LoginUri
        {
            get
            {
                // The constructor stores a Uri object under this key, so ToString returns the URI
                // text; null means no login URI was given.
                if (!Params.TryGetValue(LOGIN_URI, out var loginString))
                {
                    return null;
                }

                return loginString.ToString();
            }
        }

        public Guid ServerNodeId
        {
            get
            {
                // Guid.Empty doubles as "not set", which matches the constructor leaving the key
                // out for Guid.Empty.
                if (!Params.TryGetValue(SERVER_NODE_ID, out var serverNodeIdObject) || !Guid.TryParse(serverNodeIdObject.ToString(), out var serverNodeId))
                {
                    return Guid.Empty;
                }

                return serverNodeId;
            }
        }

        public ClientAuthenticationInformation(Uri loginUri, Uri logoutUri, string token = null, string userDirectory = null, string userId = null, bool mustAuthenticate = false, Guid serverNodeId = default) : base(ClientMessageMethod.AuthenticationInformation)
        {
            // The base constructor leaves Params null, so a fresh dictionary is needed before any
            // Add; each key is added at most once, so Add never meets a duplicate.
            Params = new Dictionary<string, object>();
            if (!string.IsNullOrWhiteSpace(userId))
            {
                Params.Add(new KeyValuePair<string, object>(USER_ID, userId));
            }
            if (!string.IsNullOrWhiteSpace(userDirectory))
            {
                Params.Add(new KeyValuePair<string, object>(USER_DIRECTORY, userDirectory));
            }
            if (!string.IsNullOrWhiteSpace(token))
            {
                Params.Add(new KeyValuePair<string, object>(TOKEN, token));
            }
            if (loginUri != null)
            {
                Params.Add(new KeyValuePair<string, object>(LOGIN_URI, loginUri));
            }
            if (logoutUri != null)
            {
                Params.Add(new KeyValuePair<string, object>(LOGOUT_URI, logoutUri));
            }

            if (serverNodeId != Guid.Empty)
            {
                Params.Add(new KeyValuePair<string, object>(SERVER_NODE_ID, serverNodeId));
            }

            // Added unconditionally, so a false value is stored explicitly rather than being
            // inferred from a missing key.
            Params.Add(new KeyValuePair<string, object>(MUST_AUTHENTICATE, mustAuthenticate));
        }
    }
}
