/*
 * Adds a secrets-key check to the base certificate validation. A certificate is valid only if the
 * base checks pass and, for a type that carries a secrets key, the attached key is correct.
 */
using SelneTro.Communication.Log;
using SelneTro.Communication.Security;
using SelneTro.Communication.Security.Certificates;

namespace SelneTro.Common.Security.Certificates
{
    public class CompleteCertValidator : CertValidator
    {
        private readonly ISecretsKeyValidator _keyValidator;
        public CompleteCertValidator(ICommLogManager logManager, ICertSetup setup, CertUtil certUtil, ISecretsKeyValidator keyValidator)
            : base(logManager, setup, certUtil)
        {
            _keyValidator = keyValidator;
        }
        
        public override bool IsValidQvCert(IDotNetCert signingCert, IDotNetCert cert, CertType expectedType)
        {
            if (!base.IsValidQvCert(signingCert, cert, expectedType))
            {
                return false;
            }
            
            // The key check runs only for Service, so other types are valid as soon as the base
            // checks pass. The reason for a failure is logged.
            if (expectedType.ShouldCarrySecretsKey() && !_keyValidator.HasCorrectSecretsKey(cert))
            {
                LogInvalidReason(cert, "it should have a correct secrets key attached, but it doesn't");
                return false;
            }

            return true;
        }
    }
}
