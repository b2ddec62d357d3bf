using System;
using System.Linq;

using static APIConnectorInterfaces.Helpers;


namespace APIConnectorInterfaces.HTTP_and_Authorisation
{
    /// <summary>
    /// Shared by Google and Pardot for different reasons.
    /// 
    /// quotaUser allows us to share rate limits with others.
    /// 
    /// Must be no more than 40 chars else we get 'Backend Error'.
    /// <br></br>
    /// https://developers.google.com/admin-sdk/directory/v1/guides/limits#quotaUser
    /// <br></br>
    /// The quotaUser parameter accepts any string value up to 40 characters in
    /// length. It is recommended that you choose an ID that is unique to
    /// your user. Do not use the OAuth client ID application for the value;
    /// this negates the ability of the quotaUser parameter to distinguish
    /// between individual users.
    /// <br></br>
    /// 
    /// We should single out different users, as they essentially use
    /// different calls but the rate limits are applied to the App
    /// otherwise.
    /// 
    /// Must be >= 2 chars else we get invalid query string error
    /// from Google
    /// </summary>
    public class QuotaUser
    {
        /// <summary>
        /// Complete "name=value" fragment, built once so every request sends the same quota user.
        /// </summary>
        private readonly string _withParam;

        /// <param name="queryParamName">quotaUser or user depending on the api</param>
        public QuotaUser(
            string queryParamName,
            string value,
            int maxLength)
        {
            // Without a value the machine name is used, so all users on one machine share one
            // quota bucket.
            if (string.IsNullOrEmpty(value))
            {
                value = Environment.MachineName;
            }

            // Google suggestion
            var qaUsr = Web.UrlEncode(Security.Hash("QUOTA_USER_SALT_PLACEHOLDER" + value)).EXT_CapLength(maxLength);

            this._withParam = queryParamName + "=" + qaUsr;
        }

        public string GetWithParam()
        {
            return _withParam;
        }
    }
}
