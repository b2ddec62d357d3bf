using System;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Tables_and_Data.Parameters;

namespace APIConnectorEngine.Dalnebex.Integrated
{
    // these are the names that would be added at connector side to supply metadata tags for the method
    // this would be used by the web server to derive a mode of doing things

    public static class QwcMetadataTagNames
    {
        public static string OnlyTryUrlInWebServerOnlyTrySettingsInUI = "QwcOnlyTryUrlInWebServerOnlyTrySettingsInUI";
        public static string TryUrlFallBackOnSettings = "QwcTryUrlFallBackOnSettings";
        public static string TrySettingsOnly = "QwcTrySettingsOnly";
        public static string Encrypted = "QwcEncrypted";

        /// <summary>
        /// Maps a parameter mode name to the metadata tag that the connector attaches to a method.
        /// </summary>
        public static string GetMetadataTag(string parameterMode)
        {
            // Enum.TryParse is case-sensitive here and also accepts numeric strings, so a number
            // outside the named members reaches the default branch.
            if (!Enum.TryParse<eInputParameterMode>(parameterMode, out eInputParameterMode parsed))
            {
                throw new QwcException("Could not parse parameter mode '" + parameterMode + "'");
            }

            switch (parsed)
            {
                case eInputParameterMode.onlyTryUrlInWebServerOnlyTrySettingsInUI:
                    return OnlyTryUrlInWebServerOnlyTrySettingsInUI;
                case eInputParameterMode.tryUrlFallBackOnSettings:
                    return TryUrlFallBackOnSettings;
                case eInputParameterMode.trySettingsOnly:
                    return TrySettingsOnly;
                // Any mode without a tag, including numeric values that parsed, throws rather than
                // returning a tag.
                default:
                    throw new QwcException(string.Format("Unexpected {0} mode '{1}'", nameof(eInputParameterMode), parsed));
            }
        }
    }
}
