/*
 * Wraps the engine's variable store as named properties. It adds, reads and deletes string,
 * numeric and secure values, and stores booleans as "1" or "0". HandleBaseBundleConfiguration
 * copies command-line properties into the engine. ExpandProgramFilesVariable substitutes the
 * 64-bit Program Files path into a stored value.
 */
using Garvovex.Burn.Common.Config.Bundle;
using Garvovex.Burn.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Security;

namespace Garvovex.Burn.App.Common
{
    public class PropertyHandler : IPropertyHandler
    {
        private readonly IEngine _engine;

        public PropertyHandler(IEngine engine)
        {
            _engine = engine;
        }

        public void AddSecureStringProperty(string name, SecureString secureString)
        {
            // Only this method tolerates a missing engine, returning quietly. The check comes
            // first, so a null secure string is not rejected when there is no engine.
            if (_engine == null)
            {
                return;
            }
            if (secureString == null)
            {
                throw new ArgumentNullException("secureString");
            }
            _engine.AddSecureStringVariable(name, secureString);
        }

        public void AddStringProperty(string name, string value)
        {
            // Null is stored as an empty string.
            if (value == null)
            {
                value = "";
            }
            _engine.AddStringVariable(name, value);
        }

        public void AddBoolProperty(string name, bool value)
        {
            AddStringProperty(name, value ? "1" : "0");
        }

        public string GetStringProperty(string property)
        {
            return _engine.GetStringVariable(property);
        }

        public long GetNumericProperty(string property)
        {
            return _engine.GetNumericVariable(property);
        }

        public void DeleteStringProperty(string name)
        {
            _engine.DeleteStringVariable(name);
        }

        public void HandleBaseBundleConfiguration(BaseCommandLineArguments configuration)
        {
            // Plain properties are written before secure ones.
            foreach (KeyValuePair<string, string> property in configuration.GetPropertiesToAdd())
            {
                this.AddStringProperty(property.Key, property.Value);
            }
            foreach (KeyValuePair<string, SecureString> secureProperty in configuration.GetSecurePropertiesToAdd())
            {
                this.AddSecureStringProperty(secureProperty.Key, secureProperty.Value);
            }
        }

        public string ExpandProgramFilesVariable(string variable)
        {
            string environmentVariable = Environment.GetEnvironmentVariable("ProgramW6432");
            string stringProperty = GetStringProperty(variable);
            // When the variable is empty or unset, the variable's own name is returned, not its
            // value.
            if (string.IsNullOrEmpty(stringProperty))
            {
                return variable;
            }
            // Replaces each literal "[ProgramFiles64Folder]" token with the ProgramW6432
            // environment value. For example, a stored value of the token followed by "\Tool"
            // becomes that path followed by "\Tool". A null environment value removes the token.
            return stringProperty.Replace("[ProgramFiles64Folder]", environmentVariable);
        }
        /// <summary>
        /// Calls the given action once per pair, in the dictionary's enumeration order.
        /// </summary>
        public void SetProperties<T>(Dictionary<string, T> properties, Action<String, T> addPropertyAction)
        {
            foreach (var property in properties)
            {
                addPropertyAction(property.Key, property.Value);
            }
        }
    }
}
