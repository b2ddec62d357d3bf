using System;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Connectors.SDK.Common.Services;

namespace Garvovex.Connectors.Odbc
{
    /// <summary>
    /// Parses the per-source custom metadata string of "key=value;key=value" pairs and reads driver
    /// settings from the resulting dictionary.
    /// </summary>
    static class OdbcConnectorMetadataHelper
    {
        public static Dictionary<string, string> GetCustomMetadata(this IConnectorMetadataService connectorMetadataService , string setId)
        {
            string customMetadata = connectorMetadataService.GetSourceConfiguration(setId)?.CustomMetadata;

            //End result after successfully splitting the custom metadata string. this variable is returned in the end
            var result = new Dictionary<string, string>();

            //If custom metadata string is NOT null or empty, then the splitting begins here
            if (!string.IsNullOrEmpty(customMetadata))
            {
                // Empty segments are dropped, so "a=1;;b=2;" yields two pairs.
                var keyValuePairString = customMetadata.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var pair in keyValuePairString)
                {
                    // Specifically split the items by the equal to sign. 
                    int equalSignIndex = pair.IndexOf('=');
                    // A segment with no '=' or one starting with '=' is skipped, because an empty
                    // key would be meaningless.
                    if (equalSignIndex > 0)
                    {
                        string key = pair.Substring(0, equalSignIndex);
                        string value = string.Empty;

                        // equalSignIndex has to be less than the length of the pair otherwise the value will result in an empty string/or the value it equals to. 
                        if (pair.Length > equalSignIndex)
                        {
                            // For "a=" this gives an empty string, since Substring at the string
                            // length is allowed. The value is kept untrimmed, unlike the key.
                            value = pair.Substring(equalSignIndex + 1);
                        }
                        string trimmedKey = key.Trim(new[] { ' ', '\r', '\n' });

                        //If result contains the key then don't Add to result. TryAdd is and extension method for IDictionary<TKey,TValue>. Project targets .Net Fx, that's why Add is being used instead
                        if (!result.ContainsKey(trimmedKey))
                        {
                            // The first occurrence wins, so in "a=1;a=2" the key "a" maps to "1".
                            // Keys are compared case-sensitively.
                            result.Add(trimmedKey, value);
                        }
                    }
                }
            }
            return result;
        }

        public static IEnumerable<string> GetUnsupportedColumnTypes(Dictionary<string, string> customMetadataDictionary)
        {
            customMetadataDictionary.TryGetValue("UnsupportedColumnTypes", out var unsupportedColumnTypes);
            // With no entry, splitting "" gives one empty string, so callers see {""} rather than
            // an empty sequence.
            return (unsupportedColumnTypes ?? "").Split(',').Select(s => s.Trim());
        }

        public static KeyValuePair<string, string> GetRowsLimitKeyword(Dictionary<string, string> customMetadataDictionary)
        {
            customMetadataDictionary.TryGetValue("RowsLimitKeyword", out var rowsLimitString);
            // The value must contain a comma. Without one the array has a single element and index
            // 1 throws. The "," default gives an empty start and an end of two spaces.
            var rowLimitKeywordTuple = (rowsLimitString ?? ",").Split(',');
            var rowsLimitKeywordStart = rowLimitKeywordTuple[0];
            // The end part is padded with spaces so it can be spliced between query tokens;
            // "TOP,LIMIT" gives ("TOP", " LIMIT ").
            var rowsLimitKeywordEnd = $" {rowLimitKeywordTuple[1]} ";

            return new KeyValuePair<string, string>(rowsLimitKeywordStart, rowsLimitKeywordEnd);
        }

        public static IEnumerable<string> GetSupportedQueryKeywords(Dictionary<string, string> customMetadataDictionary)
        {
            customMetadataDictionary.TryGetValue("SupportedQueryKeywords", out var supportedPatterns);
            var result = new List<string>();
            // SELECT is always allowed, whatever the metadata says. Distinct below drops a
            // configured "select" in any case.
            result.Add("SELECT");
            if (!string.IsNullOrWhiteSpace(supportedPatterns))
            {
                result.AddRange(supportedPatterns.Split(',').Select(s => s.Trim()));
            }
            return result.Distinct(StringComparer.InvariantCultureIgnoreCase);
        }

        public static IEnumerable<string> GetSupportedNonSelectQueryFormats(Dictionary<string, string> customMetadataDictionary)
        {
            customMetadataDictionary.TryGetValue("SupportedNonSelectQueryFormats", out var supportedFormats);
            var result = new List<string>();
            if (!string.IsNullOrWhiteSpace(supportedFormats))
            {
                result.AddRange(supportedFormats.Split(',').Select(s => s.Trim()));
            }
            return result;
        }
    }
}
