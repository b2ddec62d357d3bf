/*
 * Resolves application settings by name, letting values passed on the command line as
 * "/appconfprop name value" take precedence over the application configuration file.
 */
using System.Collections.Generic;
using System.Configuration;

namespace Garvovex.Connectors.Odbc.Utils
{
    public class AppSettingsEx
    {
        Dictionary<string, string> cmdSettings;
        public string this[string propertyName]
        {
            get
            {
                // Override names are stored lowercased, so this lookup ignores case, but the
                // config fallback still uses the name exactly as given.
                var propName = propertyName.ToLower();
                if (cmdSettings.ContainsKey(propName))
                    return cmdSettings[propName];
                else
                    return ConfigurationManager.AppSettings[propertyName];
            }
        }

        internal AppSettingsEx()
        {
            cmdSettings = new Dictionary<string, string>();
            string[] args = System.Environment.GetCommandLineArgs();
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];

                if (!string.IsNullOrWhiteSpace(arg) &&
                    arg.Trim().ToLower() == "/appconfprop" &&
                    i + 2 < args.Length &&
                    !string.IsNullOrEmpty(args[i + 1]) &&
                    !string.IsNullOrEmpty(args[i + 2]))
                {
                    //We found an appSetting override, add it to the collection
                    cmdSettings.Add(args[i + 1].ToLower(),
                        args[i + 2]);
                    // Skips the consumed name and value so the value is not rescanned as a switch.
                    i = i + 2;
                }
            }
        }
    }
}
