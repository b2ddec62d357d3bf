using System.Collections.Generic;
using System.Configuration;

namespace Garvovex.Connectors.Odbc
{
    /// <summary>This is an AppSetting Reader,which will reads values from System.Configuration.ConfigurationManager.AppSettings or command line.</summary>
    /// <example>This sample shows how to call the <see cref="AppSettingsEx"/> 
    /// 
    ///    string odbcSourceCredSecRetrievalMode = AppSettingProvider[ConfigHelper.ODBC_SOURCE_CRED_SEC_RETRIEVAL];
    ///  which would return the Value of ODBC_SOURCE_CRED_SEC_RETRIEVAL through AppSettings or command line
    /// </example>
    public class AppSettingsEx
    {
        private readonly Dictionary<string, string> _cmdSettings;

        /// <summary>Gets the configures app-settings</summary>
        /// <param name="propertyName">The Property Name</param>
        /// <returns></returns>
        public string this[string propertyName]
        {
            // Command-line values override AppSettings. The lookup key is lowercased for the
            // command line, but AppSettings uses the name exactly as given.
            get
            {
                string lowerPropName = propertyName.ToLower();
                if (_cmdSettings.ContainsKey(lowerPropName))
                {
                    return _cmdSettings[lowerPropName];
                }
                return ConfigurationManager.AppSettings[propertyName];
            }
        }

        internal AppSettingsEx()
        {
            _cmdSettings = new Dictionary<string, string>();

            string[] args = System.Environment.GetCommandLineArgs();
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                if (!string.IsNullOrWhiteSpace(arg))
                {
                    // The expected form is "/appconfprop name value". The name and value must be
                    // non-empty, and both tokens are consumed.
                    if (arg.Trim().ToLower() == @"/appconfprop" && i + 2 < args.Length
                        && !string.IsNullOrEmpty(args[i + 1]) && !string.IsNullOrEmpty(args[i + 2]))
                    {
                        // Add throws on a repeated name, since names are lowercased first and
                        // "/appconfprop A 1 /appconfprop a 2" collides.
                        _cmdSettings.Add(args[i + 1].ToLower(), args[i + 2]);
                        i += 2;
                    }
                }


            }
        }
    }
}
