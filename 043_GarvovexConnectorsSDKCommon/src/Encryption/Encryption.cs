using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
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

    /// <summary>Texts encrypted for this user on this machine (DPAPI), Base64 encoded.</summary>
    internal static class UserDataProtection
    {
        public static string Protect(string text)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser));
        }

        public static string Unprotect(string protectedText)
        {
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(protectedText), null, DataProtectionScope.CurrentUser));
        }
    }
}
