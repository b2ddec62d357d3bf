/*
 * Holds a user's ODBC connection settings as a list of properties and turns them into connection
 * strings for the driver. The output is either semicolon-separated key=value text or the contents
 * of a file DSN written through an injected IFileManager. ToConnectionString first calls
 * CheckPropertyValues, which clears or forces driver-specific fields for "mssql", "teradata" and
 * "redshift" by changing the shared PropertiesList. ToSourceConnectionString copies advanced
 * key/value entries onto same-named properties, then walks the properties and emits pairs through
 * ComposeProperty, which validates keys and brace-quotes values. SetupFileManager must run before
 * a file DSN or any file-upload property is built.
 */
namespace Garvovex.Connectors.Odbc.DataContracts
{
    using Garvovex.Connectors.Odbc.Services;
    using Garvovex.Connectors.SDK.Common.DataContracts;
    using Garvovex.Connectors.SDK.Common.Metadata;
    using Garvovex.Connectors.SDK.Common.OAuth;
    using System;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Text.RegularExpressions;

    [DataContract]
    public class OdbcConnectionProperties : ConnectionProperties, IFileManagerHoster
    {
        /// <summary>
        /// Ends each pair in an inline connection string; file DSN output ends pairs with
        /// Environment.NewLine instead.
        /// </summary>
        private const string SeparatorString = ";";

        /// <summary>
        /// Matches the name "driver" exactly, with case, and yields null when no such property
        /// exists.
        /// </summary>
        public Property DriverProperty
        {
            get
            {
                return PropertiesList.FirstOrDefault(p => p.Name == "driver");
            }
        }

        /// <summary>
        /// When non-empty, replaces the value of every property whose MetadataTag contains
        /// "database" while the source string is built.
        /// </summary>
        public string ActualDatabaseName { get; set; }

        /// <summary>
        /// True only for "1" or "true" in any casing; a missing Trusted_Connection property gives
        /// false, because ValueIsTrue accepts null.
        /// </summary>
        public bool TrustedConnection
        {
            get
            {
                return GetConnectionProperty("Trusted_Connection").ValueIsTrue();
            }
        }

        public bool UseIntegratedSecurity
        {
            get
            {
                return GetConnectionProperty("UseIntegratedSecurity").ValueIsTrue();
            }
        }
        /// <summary>
        /// The getter yields null when no delegationUid property exists; the setter writes into the
        /// existing property.
        /// </summary>
        public string DelegationUid
        {
            get { return GetConnectionProperty("delegationUid")?.Value; }
            set { GetConnectionProperty("delegationUid").Value = value; }
        }
        public string DelegationUidSr
        {
            get { return GetConnectionProperty("delegationUidSr")?.Value; }
            set { GetConnectionProperty("delegationUidSr").Value = value; }
        }
        public string DelegationPassword
        {
            get { return GetConnectionProperty("delegationPwd").Value; }
        }

        /// <summary>
        /// Stored as the enum's integer in text: setting a member whose value is 2 stores "2", and
        /// the getter parses it back with Int32.Parse, which throws FormatException on non-numeric
        /// text.
        /// </summary>
        public SSOUserNameFormat SSOUserNameFormat
        {
            get { return (SSOUserNameFormat)Int32.Parse(GetConnectionProperty("SSOUserNameFormat").Value); }
            set { GetConnectionProperty("SSOUserNameFormat").Value = ((int)value).ToString(); }
        }

        public SSOCasing SSOCasing
        {
            get { return (SSOCasing)Int32.Parse(GetConnectionProperty("SSOCasing").Value); }
            set { GetConnectionProperty("SSOCasing").Value = ((int)value).ToString(); }
        }

        /// <summary>
        /// Builds a new pair from the driver property's display name and value on each call.
        /// CheckPropertyValues, GetOAuthServerSettings and ToConnectionString read Driver.Value
        /// directly, so they require a "driver" property.
        /// </summary>
        public NameValuePair Driver
        {
            get
            {
                var driverProperty = this.GetConnectionProperty("driver");
                if (driverProperty != null)
                {
                    return new NameValuePair(driverProperty.DisplayName, driverProperty.Value);
                }

                return null;
            }
        }

        /// <summary>
        /// The only member of this class marked for data-contract serialization, under the name
        /// "drivers".
        /// </summary>
        [DataMember(Name = "drivers")]
        public NameValuePair[] Drivers { get; set; }

        /// <summary>
        /// Assigned only through SetupFileManager and null until then.
        /// </summary>
        protected IFileManager FileManager { get; private set; }

        /// <summary>
        /// Produces the inline form: "driver=" plus the base-class string, after
        /// CheckPropertyValues has adjusted the properties.
        /// </summary>
        public override string ToGarvovexConnectionString(bool excludeCredentials = false)
        {
            return this.ToConnectionString(false, excludeCredentials);
        }

        /// <summary>
        /// Writes an ASCII file with an [ODBC] header line, then either DSN=name or driver={name},
        /// then the source properties one per line. It stores the file through FileManager and
        /// returns FILEDSN= followed by the path AddFile returns. The tripled braces in the
        /// interpolated string give single literal braces, so driverName "X" with useDsn false
        /// gives the line driver={X}.
        /// </summary>
        internal string BuildFileDSNConnectionString(string driverName, bool useDsn)
        {
            string fileContents = "[ODBC]" + Environment.NewLine;

            fileContents += useDsn
                ? $"DSN={driverName}{Environment.NewLine}"
                : $"driver={{{driverName}}}{Environment.NewLine}";

            // Passing true makes each pair end in a newline and skips brace quoting, as
            // ComposeProperty does for file DSNs.
            fileContents += this.ToSourceConnectionString(true);

            // The file is always named dsnfile.dsn, and the value AddFile returns becomes the
            // FILEDSN path.
            var filePath = this.FileManager.AddFile(new FileContent("dsnfile.dsn", Encoding.ASCII.GetBytes(fileContents)));

            return $"FILEDSN={filePath}";
        }

        /// <summary>
        /// This function is used by all drivers
        /// </summary>
        public override string ToSourceConnectionString()
        {
            // Inline form: pairs end in ';' and values are brace-quoted where ComposeProperty
            // finds it needed.
            return this.ToSourceConnectionString(false);
        }

        /// <summary>
        /// Has side effects: matching advanced entries overwrite property values before anything is
        /// emitted, so later calls and other readers see the overwritten values. Requires a
        /// "driver" property and an "advanced" property that is a NameValuePairCollectionProperty.
        /// </summary>
        internal string ToSourceConnectionString(bool fileDSN)
        {
            var sourceConnectionString = string.Empty;
            var properties = this.PropertiesList;
            // First throws when no property is named "driver"; the value is only used below to
            // single out the "gbq" driver.
            var driverProvided = this.PropertiesList.First(p => p.Name == "driver").Value;

            // We need to apply values from the advanced prop to the driver-specific properties 
            foreach (var nameValuePair in (properties.FirstOrDefault(p => p.Name == "advanced") as NameValuePairCollectionProperty).NameValuePairs)
            {
                // Names match case-insensitively under the current culture, so an advanced entry
                // "SSLMode" overwrites a property named "sslmode".
                var prop = properties.FirstOrDefault(p => p.Name.Equals(nameValuePair.Name, StringComparison.CurrentCultureIgnoreCase));

                if (prop != null)
                {
                    prop.Value = nameValuePair.Value;
                }
            }

            // 'Advanced' key/value pairs and other properties not present in the propertyDefinition.json file
            foreach (var property in properties)
            {
                // Properties emitted as the driver name or the database name are left out of this
                // string entirely.
                if (property.Emit != EmitType.DriverName
                    && property.Emit != EmitType.DatabaseName)
                {
                    // 'Advanced' key/value pairs that are used for properties that were not in the default propertyDefinition.json file
                    if (property.InputType == "keyvaluepairs")
                    {
                        // Every "keyvaluepairs" property is read as a
                        // NameValuePairCollectionProperty.
                        var pairs = (property as NameValuePairCollectionProperty).NameValuePairs;
                        // Only entries with a non-empty value and no property of the same name are
                        // emitted, so an entry copied onto a named property above appears once,
                        // through that property. For example, entries {sslmode=require, Foo=1}
                        // with a sslmode property yield only "Foo=1;" here.
                        foreach (var nameValuePair in pairs)
                        {
                            //// Connection string configuration that is also present in the "propertyDefinition.json" file will be considered default 
                            if (!string.IsNullOrEmpty(nameValuePair.Value) && !this.PropertiesList.Any(p => p.Name.Equals(nameValuePair.Name, StringComparison.CurrentCultureIgnoreCase)))
                            {
                                //// This is a driver-specific property that was added using the Advanced setting key/value UI, so we can't follow convention and instead add it as is
                                sourceConnectionString += this.ComposeProperty(nameValuePair.Name, nameValuePair.Value, fileDSN);
                            }
                        }
                    }
                    else if (property.InputType == "fileupload")
                    {
                        // File upload properties
                        var fileUploadEntry = this.FileUploadToConnectionString(property as FileUploadProperty);
                        // In a file DSN the trailing ';' from FileUploadToConnectionString is
                        // replaced by a newline, so "Cert=p;" becomes "Cert=p" plus a line break.
                        // An empty entry, when there are no files, is appended unchanged as
                        // nothing.
                        sourceConnectionString += fileDSN && fileUploadEntry.EndsWith(SeparatorString)
                            ? fileUploadEntry.Substring(0, fileUploadEntry.Length - SeparatorString.Length) + Environment.NewLine
                            : fileUploadEntry;
                    }
                    else
                    {
                        // Connection string configuration that is also present in the "propertyDefinition.json" file
                        var propertyValue = property.Value;
                        // For example, a database property holding "sales" emits "prod" when
                        // ActualDatabaseName is "prod"; when ActualDatabaseName is empty the
                        // property's own value is kept.
                        if (property.MetadataTag.Contains("database") && !string.IsNullOrEmpty(this.ActualDatabaseName))
                        {
                            propertyValue = this.ActualDatabaseName;
                        }

                        // An empty or null value emits nothing. For a radio property this also
                        // suppresses the nested properties of its active option.
                        if (!string.IsNullOrEmpty(propertyValue))
                        {
                            // For the "gbq" driver, ClientId and ClientSecret values, matched by
                            // Name or NativeName, pass through an OdbcMetadataUtils helper before
                            // being emitted.
                            if (driverProvided == "gbq" && (property.Name == "ClientId" || property.NativeName == "ClientId" || property.Name == "ClientSecret" || property.NativeName == "ClientSecret"))
                            {
                                propertyValue = OdbcMetadataUtils.DeobfuscateGbqKey(propertyValue);
                            }

                            // NativeName is used as the emitted key when set; otherwise Name is
                            // used.
                            sourceConnectionString += this.ComposeProperty(property.NativeName ?? property.Name, propertyValue, fileDSN);
                            if (property.InputType == "radio")
                            {
                                var radioProperty = property as RadioOptionsProperty;
                                // The option whose Key equals the radio's current value adds its
                                // nested properties right after the radio pair. These are emitted
                                // even when their own value is empty, as "key=;".
                                RadioOption activeOption = radioProperty.OptionsList.Options.FirstOrDefault(ro => ro.Key == radioProperty.Value);
                                if (activeOption != null)
                                {
                                    foreach (var prop in activeOption.Properties)
                                    {
                                        sourceConnectionString += this.ComposeProperty(prop.NativeName ?? prop.Name, prop.Value, fileDSN);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return sourceConnectionString;
        }

        /// <summary>
        /// Handles new exceptions in input values provided by users. To be called before ToConnectionString and after loading user provided json and defaults. This also updates the input values properties. 
        /// </summary>
        public void CheckPropertyValues(bool isSplitNeeded)
        {
            // Update Connection String values to users inputs
            switch (this.Driver.Value)
            {
                // Only these three driver keys are adjusted; any other driver leaves the
                // properties untouched.
                case "mssql":
                    this.UpdateMsSqlProperties();
                    break;
                case "teradata":
                    this.UpdateTeradataProperties();
                    break;
                case "redshift":
                    this.UpdateRedshiftProperties();
                    break;
            }
        }

        /// <summary>
        /// Must be called before building a file DSN or any string that contains a file-upload
        /// property.
        /// </summary>
        public void SetupFileManager(IFileManager fileManager)
        {
            this.FileManager = fileManager;
        }

        /// <summary>
        /// For "databricks" with a non-empty TenantId, replaces the base token and authorize URLs
        /// with the Microsoft identity platform endpoints for that tenant. Otherwise the base
        /// settings are returned unchanged.
        /// </summary>
        public override OAuthServer GetOAuthServerSettings()
        {
            var serverSettings = base.GetOAuthServerSettings();

            if (Driver.Value == "databricks")
            {
                var tenantId = GetStringValue("TenantId", null);
                if (!string.IsNullOrEmpty(tenantId))
                {
                    serverSettings.TokenUrl = $"https://login.microsoftonline.com/{tenantId}/oauth2/token";
                    serverSettings.AuthorizeUrl = $"https://login.microsoftonline.com/{tenantId}/oauth2/authorize";
                }
            }

            return serverSettings;
        }

        /// <summary>
        /// Converts to ODBC Connection String
        /// </summary>
        internal string ToConnectionString(bool buildSourceConnection, bool excludeCredentials = false)
        {
            // With buildSourceConnection false, the result is "driver=<value>;" followed by the
            // base-class form. With true, it is only the inline source string and carries no
            // driver key.
            string connection = buildSourceConnection ? string.Empty : $"driver={this.Driver.Value};";

            //// Check or update property values according with the connector
            this.CheckPropertyValues(false);

            // CheckPropertyValues has just run, so the cleared or forced fields are what gets
            // emitted.
            connection += buildSourceConnection ? this.ToSourceConnectionString(false) : base.ToGarvovexConnectionString(excludeCredentials);

            return connection;
        }

        /// <summary>
        /// Turns a file-upload property into one pair whose value is the path FileManager returns.
        /// Entry values are base64 and are decoded here, so invalid base64 throws FormatException.
        /// </summary>
        private string FileUploadToConnectionString(FileUploadProperty fileUploadProperty)
        {
            if (this.FileManager == null)
            {
                throw new Exception("File manager is not initialized.");
            }

            // Owner is responsible for providing valid file name
            var fileUploadConnectionString = string.Empty;
            // With single-file upload only the first entry goes to AddFile; otherwise all entries
            // go to AddFolder together.
            if (fileUploadProperty.AllowMultipleFiles == false)
            {
                var firstFileProperty = fileUploadProperty.NameValuePairs.FirstOrDefault();
                if (firstFileProperty != null)
                {
                    fileUploadConnectionString = this.FileManager.AddFile(
                        new FileContent(firstFileProperty.Name, Convert.FromBase64String(firstFileProperty.Value)));
                }
            }
            else if (fileUploadProperty.NameValuePairs.Any())
            {
                fileUploadConnectionString = this.FileManager.AddFolder(
                    fileUploadProperty.NameValuePairs.Select(x => new FileContent(x.Name, Convert.FromBase64String(x.Value))).ToList());
            }

            // No files, or an empty path from the manager, give an empty string, so the caller
            // appends nothing.
            if (string.IsNullOrEmpty(fileUploadConnectionString))
            {
                return string.Empty;
            }

            // fileDSN is always false here, so the entry ends with ';'; in a file DSN the caller
            // replaces it with a newline.
            return this.ComposeProperty(fileUploadProperty.NativeName ?? fileUploadProperty.Name, fileUploadConnectionString, false);
        }

        /// <summary>
        /// Reads QueryProcessingModes, SingleRowMode, UseDeclareFetch, UseMultipleStatements and
        /// AuthType without null checks, so those properties must exist for the "redshift" driver.
        /// </summary>
        private void UpdateRedshiftProperties()
        {
            var queryProcessingMode = this.GetConnectionProperty("QueryProcessingModes");

            var singleRowMode = this.GetConnectionProperty("SingleRowMode");
            var useDeclareFetch = this.GetConnectionProperty("UseDeclareFetch");
            var useMultipleStatements = this.GetConnectionProperty("UseMultipleStatements");

            // All three flags are reset to 0 first, so at most one ends up 1. A mode of
            // "UseDeclareFetch" gives UseDeclareFetch=1 and the other two 0, and any unlisted mode
            // leaves all three 0.
            useMultipleStatements.Value = "0";
            singleRowMode.Value = "0";
            useDeclareFetch.Value = "0";

            switch (queryProcessingMode.Value)
            {
                case "SingleRowMode":
                    singleRowMode.Value = "1";
                    break;
                case "UseMultipleStatements":
                    useMultipleStatements.Value = "1";
                    break;
                case "UseDeclareFetch":
                    useDeclareFetch.Value = "1";
                    break;
            }

            var authType = this.GetConnectionProperty("AuthType");
            // Standard auth sets IAM, AutoCreate and ForceLowercase to 0 and empties the other
            // IAM-related fields, so ToSourceConnectionString skips the emptied ones. Static only
            // turns IAM on and keeps the rest as entered, and other auth types are not touched.
            if (authType.Value == "Standard")
            {
                var isIamProperty = this.GetConnectionProperty("IAM");
                var clusterIdProperty = this.GetConnectionProperty("ClusterID");
                var regionProperty = this.GetConnectionProperty("Region");
                var dbUserProperty = this.GetConnectionProperty("DbUser");
                var autoCreateProperty = this.GetConnectionProperty("AutoCreate");
                var dbGroupsProperty = this.GetConnectionProperty("DbGroups");
                var forceLowerCaseProperty = this.GetConnectionProperty("ForceLowercase");
                var accessKeyProperty = this.GetConnectionProperty("AccessKeyID");
                var secretKeyProperty = this.GetConnectionProperty("SecretAccessKey");
                var sessionTokenProperty = this.GetConnectionProperty("SessionToken");

                if (isIamProperty != null)
                    isIamProperty.Value = "0";
                if (clusterIdProperty != null)
                    clusterIdProperty.Value = "";
                if (regionProperty != null)
                    regionProperty.Value = "";
                if (dbUserProperty != null)
                    dbUserProperty.Value = "";
                if (autoCreateProperty != null)
                    autoCreateProperty.Value = "0";
                if (dbGroupsProperty != null)
                    dbGroupsProperty.Value = "";
                if (forceLowerCaseProperty != null)
                    forceLowerCaseProperty.Value = "0";
                if (accessKeyProperty != null)
                    accessKeyProperty.Value = "";
                if (secretKeyProperty != null)
                    secretKeyProperty.Value = "";
                if (sessionTokenProperty != null)
                    sessionTokenProperty.Value = "";
            }
            else if (authType.Value == "Static")
            {
                var isIamProperty = this.GetConnectionProperty("IAM");
                if (isIamProperty != null)
                    isIamProperty.Value = "1";
            }
        }

        /// <summary>
        /// With Trusted_Connection true, uid and password are emptied; otherwise ServerSPN and the
        /// delegation fields are emptied. A missing Trusted_Connection counts as false, and missing
        /// target properties are skipped.
        /// </summary>
        private void UpdateMsSqlProperties()
        {
            var integratedSecurityProperty = this.GetConnectionProperty("Trusted_Connection");
            var ntlmProperty = this.GetConnectionProperty("Use_NTLM");
            var uidProperty = this.GetConnectionProperty("uid");
            var passwordProperty = this.GetConnectionProperty("password");
            var serverSpnProperty = this.GetConnectionProperty("ServerSPN");
            var delegationUidSrProperty = this.GetConnectionProperty("delegationUidSr");
            var delegationPwdProperty = this.GetConnectionProperty("delegationPwd");

            if (integratedSecurityProperty.ValueIsTrue())
            {
                if (uidProperty != null)
                {
                    uidProperty.Value = string.Empty;
                }

                if (passwordProperty != null)
                {
                    passwordProperty.Value = string.Empty;
                }
            }
            else
            {
                if (serverSpnProperty != null)
                {
                    serverSpnProperty.Value = string.Empty;
                }

                if (delegationUidSrProperty != null)
                {
                    delegationUidSrProperty.Value = string.Empty;
                }

                if (delegationPwdProperty != null)
                {
                    delegationPwdProperty.Value = string.Empty;
                }
            }
        }

        /// <summary>
        /// Follows the same split as the mssql update but is keyed on UseIntegratedSecurity.
        /// Integrated security also forces MechanismName to KRB5, and the non-integrated branch
        /// clears only the delegation fields.
        /// </summary>
        private void UpdateTeradataProperties()
        {
            var integratedSecurityProperty = this.GetConnectionProperty("UseIntegratedSecurity");
            var uidProperty = this.GetConnectionProperty("uid");
            var passwordProperty = this.GetConnectionProperty("password");
            var delegationUidSrProperty = this.GetConnectionProperty("delegationUidSr");
            var delegationPwdProperty = this.GetConnectionProperty("delegationPwd");
            var mechanismNameProperty = this.GetConnectionProperty("MechanismName");

            if (integratedSecurityProperty.ValueIsTrue())
            {
                if (mechanismNameProperty != null)
                {
                    mechanismNameProperty.Value = "KRB5";
                }

                if (uidProperty != null)
                {
                    uidProperty.Value = string.Empty;
                }

                if (passwordProperty != null)
                {
                    passwordProperty.Value = string.Empty;
                }
            }
            else
            {
                if (delegationUidSrProperty != null)
                {
                    delegationUidSrProperty.Value = string.Empty;
                }

                if (delegationPwdProperty != null)
                {
                    delegationPwdProperty.Value = string.Empty;
                }
            }
        }

        /// <summary>
        /// Wraps a value in braces and doubles each '}' when it starts with '{' or contains ';',
        /// unless it already matches the quoted form. "a;b}c" becomes "{a;b}}c}", "{abc}" is kept
        /// as is, "{abc" becomes "{{abc}", and values without those characters pass through.
        /// </summary>
        private string EncodeValueForOdbc(string value)
        {
            if (value == null)
            {
                return null;
            }

            if (value.Length > 0 && (value[0] == '{' || value.IndexOf(';') >= 0))
            {
                if (!this.ConnectionStringQuoteOdbcValueRegex.IsMatch(value))
                {
                    value = "{" + value.Replace("}", "}}") + "}";
                }
            }

            return value;
        }

        /// <summary>
        /// Matches a value already in ODBC brace form: '{' at the start, '}' at the end, and inside
        /// no NUL and no '}' except as a doubled "}}". ExplicitCapture keeps the group from
        /// capturing.
        /// </summary>
        private readonly Regex
           ConnectionStringQuoteOdbcValueRegex = new Regex(
               "^\\{([^\\}\0]|\\}\\})*\\}$",
               RegexOptions.ExplicitCapture | RegexOptions.Compiled);

        /// <summary>
        /// ComposeProperty rejects any key that contains one of these characters, since each would
        /// break key parsing.
        /// </summary>
        private static readonly char[] InvalidKeyCharacters = { ';', '=', '{', '}', '\r', '\n', '\0' };

        /// <summary>
        /// Checked only for file DSN values, where each pair must stay on a single line.
        /// </summary>
        private static readonly char[] LineBreakCharacters = { '\r', '\n', '\0' };

        /// <summary>
        /// Returns key=value followed by ';' inline, or by a newline in a file DSN. Inline values
        /// are trimmed and brace-quoted, while file DSN values are written verbatim after the
        /// line-break check. A null or empty value gives an empty right side, so ("Port", "",
        /// false) yields "Port=;".
        /// </summary>
        private string ComposeProperty(string key, string value, bool fileDSN)
        {
            string endOfLine = fileDSN ? Environment.NewLine : SeparatorString;

            if (key != null && key.IndexOfAny(InvalidKeyCharacters) >= 0)
            {
                throw new ArgumentException($"Invalid connection property name '{key}'.");
            }

            if (!string.IsNullOrEmpty(value))
            {
                if (fileDSN && value.IndexOfAny(LineBreakCharacters) >= 0)
                {
                    throw new ArgumentException($"Invalid value for connection property '{key}'.");
                }

                value = fileDSN ? value : this.EncodeValueForOdbc(value.Trim());
            }
            return $"{key}={value}{endOfLine}";
        }
    }

    public static class PropertyExtensions
    {
        /// <summary>
        /// Case-insensitive test for "1" or "true"; a null property or a null value gives false.
        /// </summary>
        public static bool ValueIsTrue(this Property property)
        {
            var value = property?.Value?.ToLower();
            return value == "1" || value == "true";
        }

        /// <summary>
        /// This is not the negation of ValueIsTrue: null, or other text such as "yes", makes both
        /// return false.
        /// </summary>
        public static bool ValueIsFalse(this Property property)
        {
            var value = property?.Value?.ToLower();
            return value == "0" || value == "false";
        }
    }
}
