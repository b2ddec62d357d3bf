namespace APIConnectorInterfaces.Tables_and_Data.Parameters
{
    /// <summary>
    /// Decides where the values of input parameters are looked up when a connector runs.
    /// </summary>
    public enum eInputParameterMode
    {
        /// <summary>
        /// Reads values from the URL on the web server and from settings in the UI, with no
        /// fallback between them.
        /// </summary>
        OnlyTryUrlInWebServerOnlyTrySettingsInUI,

        TryUrlFallBackOnSettings,

        TrySettingsOnly,

        onlyTryUrlInWebServerOnlyTrySettingsInUI = OnlyTryUrlInWebServerOnlyTrySettingsInUI,
        tryUrlFallBackOnSettings = TryUrlFallBackOnSettings,
        trySettingsOnly = TrySettingsOnly,

        /// <summary>
        /// Required and Optional look values up as the default mode does; whether a value must be
        /// given is decided by the table (AsRequired, AsOptional).
        /// </summary>
        Required = OnlyTryUrlInWebServerOnlyTrySettingsInUI,
        Optional = OnlyTryUrlInWebServerOnlyTrySettingsInUI,
        /// <summary>
        /// The web package's names: NotUsed reads the URL only (its value goes with the request),
        /// SingleUse and Mashup read saved settings (their values are saved as settings).
        /// </summary>
        NotUsed = OnlyTryUrlInWebServerOnlyTrySettingsInUI,
        SingleUse = TryUrlFallBackOnSettings,
        Mashup = TrySettingsOnly
    }
}
