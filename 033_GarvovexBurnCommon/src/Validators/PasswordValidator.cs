/*
 * Compares a password with its confirmation through the IsEqualTo extension and returns a
 * localized mismatch message, or an empty string when they match.
 */
using System.Security;
using Garvovex.Burn.Common.Extensions;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Validators
{
    public class PasswordValidator : IPasswordValidator
    {
        private readonly IResourceHandler _resourceHandler;

        public PasswordValidator(IResourceHandler resourceHandler)
        {
            _resourceHandler = resourceHandler;
        }

        public string ValidateAreEqual(SecureString password, SecureString passwordVerification)
        {
            return !password.IsEqualTo(passwordVerification) ? _resourceHandler.GetStringResource("PASSWORDS_DO_NOT_MATCH") : string.Empty;
        }
    }

}
