/*
 * Pairs an OAuth2 state string with whether it has expired, judged once when it is created. Create
 * parses a stored expiry timestamp in a fixed invariant format and allows a five-minute grace
 * window. A parse failure is logged, then turned into an OAuth2Exception.
 */
namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Representation of a state that may or may not be expired.
    /// </summary>
    public class StoredState
    {
        public string State { get; }

        public bool IsExpired { get; }

        private StoredState(string state, bool isExpired)
        {
            this.State = state;
            this.IsExpired = isExpired;
        }

        /// <summary>
        /// Hotfix to allow state to expire.
        /// </summary>

        private static readonly TimeSpan ExpiryWindow = TimeSpan.FromMinutes(5);

        public static StoredState Create(string state, string expiryDateTime, Action<Exception, string> logWarning)
        {
            try
            {
                // Expired only once expiry plus five minutes is before local now. For an expiry of
                // 10:00, 10:04 is still valid and 10:06 is expired.
                var isExpired = DateTime.ParseExact(expiryDateTime, CONSTS.FormatStrings.UNAMBIGUOUS_DATE_TIME_FORMAT_STRING, CultureInfo.InvariantCulture) + ExpiryWindow
                    < DateTime.Now;
                return new StoredState(state, isExpired);
            }
            catch (Exception ex)
            {
                logWarning(ex, $"Failed parsing OAuth2 state expiry: {ex}");
                // Any parse failure, including a null or misformatted string, surfaces as
                // ExpiryParseError after the warning is logged.
                throw new OAuth2Exception(eOAuth2Error.ExpiryParseError);
            }
        }

        /// <summary>
        /// Sentinel with no state, always treated as expired.
        /// </summary>
        public static readonly StoredState Empty = new StoredState(null, true);
    }
}
