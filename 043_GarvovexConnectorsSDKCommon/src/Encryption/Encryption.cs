using System.Configuration;
using Garvovex.Connectors.SDK.Common.Metadata;

namespace Garvovex.Connectors.SDK.Common.Encryption
{
    public interface IEncryptionService
    {
        bool IsEncryptionEnabled(IConnectionProperties connectionProperties);
    }

    /// <summary>Says from the program's settings whether a connection's credentials are encrypted.</summary>
    public abstract class EncryptionSettings
    {
        public abstract bool IsEncryptionEnabled(IConnectionProperties connectionProperties);

        /// <summary>The appSettings value of the key, or null.</summary>
        protected virtual string GetSetting(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }

    /// <summary>Says whether a connection's credentials are encrypted, as the program's settings decide.</summary>
    public class EncryptionService : IEncryptionService
    {
        private readonly EncryptionSettings settings;

        public EncryptionService(EncryptionSettings settings)
        {
            this.settings = settings;
        }

        public bool IsEncryptionEnabled(IConnectionProperties connectionProperties)
        {
            return settings != null && settings.IsEncryptionEnabled(connectionProperties);
        }
    }

    /// <summary>For connectors that keep no secrets: nothing is encrypted.</summary>
    public class DummyEncryptionService : IEncryptionService
    {
        public bool IsEncryptionEnabled(IConnectionProperties connectionProperties)
        {
            return false;
        }
    }
}
