/*
 * Extension methods that store URLs through the OAuth helper's token encryption. EncryptUrl
 * base64-encodes the UTF-8 text and then encrypts it. DecryptUrl decrypts first and then
 * base64-decodes, so each method reverses the other.
 */
using System;
using System.Text;
using Garvovex.Connectors.SDK.Common.OAuth;

namespace Garvovex.Connectors.SFDC.JSON.OAuth
{
    public static class OAuthUtilities
    {
        public static string EncryptUrl(this IOAuthHelper oauthService, string url)
        {
            var encodedUrl = Convert.ToBase64String(Encoding.UTF8.GetBytes(url));
            return oauthService.EncryptToken(encodedUrl);
        }

        public static string DecryptUrl(this IOAuthHelper oauthService, string value)
        {
            var decodedToken = Convert.FromBase64String(oauthService.DecryptToken(value));
            return Encoding.UTF8.GetString(decodedToken);
        }
    }
}
