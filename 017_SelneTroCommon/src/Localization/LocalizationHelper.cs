/*
 * Picks a CultureInfo from request headers and can set it as the current thread's UI culture. The
 * headers are reduced to one language value by HttpConnectionHandler.GetPreferredLanguage. The
 * first two letters of that value map to one fixed culture per listed language, and anything
 * unlisted becomes en-US. A blank value, or any exception along the way, yields the invariant
 * culture instead.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Threading;
using SelneTro.Common.Communication.Server;
using SelneTro.Communication.Communication.Header;

namespace SelneTro.Common.Localization
{
    public static class LocalizationHelper
    {
        /// <summary>
        /// Sets culture info on the thread for this request.
        /// </summary>
        /// <param name="headers"></param>
        public static void SetUICultureInfoOnThread(this IHttpHeaders headers)
        {
            SetUICultureInfoOnThread(headers.GetNameValueCollection());
        }

        public static void SetUICultureInfoOnThread(this NameValueCollection headers)
        {
            // Only the UI culture changes; CurrentCulture, which drives number and date
            // formatting, is left as it was.
            Thread.CurrentThread.CurrentUICulture = GetCultureInfo(headers);
        }

        public static CultureInfo GetCultureInfo(this IHttpListenerRequestWrapper httpRequest)
        {
            return GetCultureInfo(httpRequest.Headers);
        }

        public static CultureInfo GetCultureInfo(this NameValueCollection headers)
        {
            var invariantCulture = CultureInfo.InvariantCulture;

            try
            {
                var languageHeader = HttpConnectionHandler.GetPreferredLanguage(headers);

                // A missing or blank preferred language gives the invariant culture, not the en-US
                // fallback used for unrecognised languages.
                if (string.IsNullOrWhiteSpace(languageHeader))
                {
                    return CultureInfo.InvariantCulture;
                }

                var cultureInfo = CultureInfo.GetCultureInfo(NormalizeLocaleSpecFromLanguage(languageHeader));

                return cultureInfo;
            }
            catch
            {
                // Catches every exception, from reading the headers as well as from the culture
                // lookup, so a header value cannot make this method throw.
                return invariantCulture;
            }
        }

        private static string NormalizeLocaleSpecFromLanguage(string languageName)
        {
            // Only characters 0-1 (language) and 3-4 (region) are read, as in "zh-tw". A value
            // shorter than 2 characters counts as "en", and one shorter than 5 has no region.
            string language = languageName.Length < 2 ? "en" : languageName.Substring(0, 2).ToLowerInvariant(),
                region = languageName.Length < 5 ? "" : languageName.Substring(3, 2).ToUpperInvariant();

            switch (language)
            {
                case "de":
                    return "de-DE";

                case "es":
                    return "es-ES";

                case "fr":
                    return "fr-FR";

                case "it":
                    return "it-IT";

                case "ja":
                    return "ja-JP";

                case "ko":
                    return "ko-KR";

                case "nl":
                    return "nl-NL";

                case "pl":
                    return "pl-PL";

                case "pt":
                    return "pt-BR";

                case "ru":
                    return "ru-RU";

                case "sv":
                    return "sv-SE";

                case "tr":
                    return "tr-TR";

                case "zh":
                    // Region is consulted only for Chinese: "zh-tw" gives zh-TW, while "zh",
                    // "zh-hk" and "zh-cn" all give zh-CN.
                    return region == "TW" ? "zh-TW" : "zh-CN";

                default:
                    return "en-US";
            }
        }
    }
}
