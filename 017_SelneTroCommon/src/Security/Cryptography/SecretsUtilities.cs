/*
 * Groups the crypto support, memory protection, log manager and random source that the key classes
 * share. The fields are internal and readonly so SecretsKey can read them directly. The
 * constructor stores its arguments without checking for null.
 */
using SelneTro.Logging;
using Org.BouncyCastle.Security;

namespace SelneTro.Common.Security.Cryptography
{
    public class SecretsUtilities
    {

        internal readonly ICryptoSupport _cryptoSupport;
        internal readonly IProtectedMemory _protectedMemory;

        internal readonly IQSLogManager _logManager;
        internal readonly SecureRandom _secureRandom;

        public SecretsUtilities(ICryptoSupport cryptoSupport, IProtectedMemory protectedMemory, IQSLogManager logManager, SecureRandom secureRandom)
        {
            _cryptoSupport = cryptoSupport;
            _protectedMemory = protectedMemory;
            _logManager = logManager;
            _secureRandom = secureRandom;
        }

    }
}
