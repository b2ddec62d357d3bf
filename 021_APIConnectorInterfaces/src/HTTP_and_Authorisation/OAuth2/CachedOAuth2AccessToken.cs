using System;
using Newtonsoft.Json;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2
{
    public class CachedOAuth2AccessToken
    {
        /// <summary>
        /// A token with less than this left counts as expiring. Example: expiry 10:00:30 with
        /// DateTime.Now at 10:00:00 leaves 30 seconds, so IsAboutToExpire is true. An already
        /// expired token is true too, and no Expires means never.
        /// </summary>
        private static readonly TimeSpan Seconds60 = new TimeSpan(0, 0, 60);

        public string Notes;
        /// <summary>
        /// Compared with DateTime.Now, so it must be local time.
        /// </summary>
        public DateTime? Expires;
        public string AccessToken;

        /// <summary>
        /// Technically, a token _might_ have expired, in which case we just want to get rid of it.  We're 
        /// called upon to do that after we have tested all the ones we already have.  Only new ones
        /// will be generated internally in the connector.
        /// </summary>
        /// <returns></returns>
        public bool IsAboutToExpire()
        {
            // Fixed up, removed the minus sign in the return
            return this.Expires.HasValue && this.Expires.Value - DateTime.Now < Seconds60;
        }

        /// <summary>
        /// Returns an encrypted copy of this object.
        /// </summary>
        public CachedOAuth2AccessToken EncryptSensitiveItems(Func<string, string> encryptor)
        {
            // Returns a new object, and this one keeps its plain token. The encryptor also
            // receives a null AccessToken unchanged.
            return new CachedOAuth2AccessToken()
            {
                Notes = this.Notes,
                Expires = this.Expires,
                AccessToken = encryptor(this.AccessToken)
            };
        }

        /// <summary>
        /// Returns a decrypted copy of this object.
        /// </summary>
        /// <param name="decryptor"></param>
        /// <returns></returns>
        public CachedOAuth2AccessToken DecryptSensitiveItems(Func<string, string> decryptor)
        {
            return new CachedOAuth2AccessToken()
            {
                Notes = this.Notes,
                Expires = this.Expires,
                AccessToken = decryptor(this.AccessToken)
            };
        }
    }
}
