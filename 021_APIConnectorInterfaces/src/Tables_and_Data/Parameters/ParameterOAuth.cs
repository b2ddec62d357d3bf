/*
 * Base for parameters that hold OAuth tokens rather than a user-entered value. When validation
 * runs with updating turned on, it passes the request's environment and query string to the
 * subclass. The subclass reads each token through GetDecryptedValFromUrlOrSettings. There, a value
 * in the query string takes precedence over the stored setting, and a non-empty result is
 * decrypted with ParamEncryptor.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data.Parameters;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters
{
    public abstract class ParameterOAuth : ParameterBase
    {
        public readonly IList<ParameterSimple> DependentParameters = new List<ParameterSimple>();

        /// <summary>
        /// Reading always gives true and assigning always throws, so any code that sets Encrypted
        /// on parameters in general has to skip OAuth ones.
        /// </summary>
        public override bool Encrypted
        {
            get { return true; }
            set { throw new InvalidOperationException("ParameterOAuth is always encrypted!"); }
        }

        public abstract void AddParametersToUrl(NameValueCollection queryParams);

        protected abstract void ConfigureFromInputs(eEnvironment environment, NameValueCollection queryParams);

        public override void Initialise(FileSystemAccess fileSystemAccess)
        { }

        /// <summary>
        /// The mandatory flag is ignored here; when updateCurrentValue is false the call does
        /// nothing.
        /// </summary>
        public override void ValidateAndUpdateCurrentValue(RequestPackage requestPackage, bool mandatory, IEncryptor encryptor, FileSystemAccess fileSystemAccess, bool updateCurrentValue)
        {
            if (updateCurrentValue)
            {
                ConfigureFromInputs(requestPackage.Environment, requestPackage.QueryParams);
            }
        }
        
        protected string GetDecryptedValFromUrlOrSettings(string key, NameValueCollection urlParams)
        {
            var valFromUrlOrSettings = GetValFromUrlOrSettings(key, urlParams);

            string val;

            // A null or empty value becomes "" without calling the decryptor; if decryption fails,
            // the error is rethrown with only the value's length, not the value itself.
            if (!string.IsNullOrEmpty(valFromUrlOrSettings))
            {
                try
                {
                    val = ParamEncryptor.Decrypt(valFromUrlOrSettings);
                }
                catch (Exception ex)
                {
                    throw new QwcException($"Error decrypting value (length {valFromUrlOrSettings.Length}) of key {key}. Please ensure this has been correctly generated.", ex);
                }
            }
            else
            {
                return "";
            }

            return val;
        }

        private string GetValFromUrlOrSettings(string key, NameValueCollection urlParams)
        {
            if (urlParams != null && urlParams[key] != null)
            {
                return urlParams[key];
            }

            // Falls back to the stored settings with "" as the default, so Settings must be
            // assigned before this runs.
            return Settings.GetSetting(key, "").ToString();
        }

        /// <summary>
        /// Returning false means OAuth parameters never count toward the AtLeastOneOf, AtMostOneOf
        /// or ExactlyOneOf rules.
        /// </summary>
        public override bool HasValueFromContext(RequestPackage requestPackage)
        {
            return false;
        }

        public override void ResetCurrentValue()
        {
        }
    }
}
