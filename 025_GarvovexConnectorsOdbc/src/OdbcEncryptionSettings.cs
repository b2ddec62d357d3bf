/*
 * Decides from the connection's "driver" property whether credential encryption is on. For a
 * driver value "X", it reads the setting "X-EnableCredentialEncryption". A value such as "true"
 * enables encryption, while a missing, empty or non-boolean value disables it. Null properties or
 * a missing driver throw instead.
 */
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Encryption;
using Garvovex.Connectors.SDK.Common.Metadata;
using System;
using System.Linq;

namespace Garvovex.Connectors.Odbc
{

    public class OdbcEncryptionSettings : EncryptionSettings
    {
        public override bool IsEncryptionEnabled(IConnectionProperties connectionProperties)
        {
            if (connectionProperties is null)
            {
                throw new ArgumentNullException(nameof(connectionProperties));
            }

            var drivers = connectionProperties.PropertiesList.FirstOrDefault(p => p.Name == "driver")?.Value;

            if (string.IsNullOrEmpty(drivers))
            {
                throw new ArgumentException("Property driver was not found");
            }

            var key = $"{drivers}-EnableCredentialEncryption";

            var encryptionRequired = GetSetting(key);

            // The result is true only when the value parses as a boolean and that boolean is true.
            return !string.IsNullOrEmpty(encryptionRequired) &&
                bool.TryParse(encryptionRequired, out var value) && value;
        }
    }
}
