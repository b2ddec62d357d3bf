/*
 * Abstract base for connector parameters. It carries the key, the label and the settings and
 * encryptor handles. It declares the validation, value-check, reset and initialisation steps that
 * ParameterSet and TableDefinition drive.
 */
using System.Collections.Generic;
using System.Linq;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters
{
    public abstract class ParameterBase
    {
        public ISettingsStorer Settings { get; set; }
        public IEncryptor ParamEncryptor { get; set; }
        public string Key { get; protected set; }
        /// <summary>
        /// By default a parameter answers to its own Key only; subclasses can override this to
        /// expose more keys.
        /// </summary>
        public virtual IEnumerable<string> AllKeys
        {
            get { return new List<string>() { Key }; }
        }
        /// <summary>
        /// True when the subclass lists any OAuth keys; the base class lists none, so this is false
        /// unless overridden.
        /// </summary>
        public bool HasOAuthKeys => OAuthKeys.Any();
        public virtual IEnumerable<string> OAuthKeys
        {
            get { return Enumerable.Empty<string>(); }
        }
        public abstract bool Encrypted { get; set; }
        public string Label { get; set; }
        public bool IsConnectionParam { get; set; }

        public abstract void ValidateAndUpdateCurrentValue(RequestPackage requestPackage, bool mandatory, IEncryptor encryptor, FileSystemAccess fileSystemAccess, bool updateCurrentValue);
        public virtual bool HasInputParameterMode(eInputParameterMode mode)
        {
            return false;
        }
        public abstract bool HasValueFromContext(RequestPackage requestPackage);
        public abstract void ResetCurrentValue();
        public abstract void Initialise(FileSystemAccess fileSystemAccess);

    }
}
