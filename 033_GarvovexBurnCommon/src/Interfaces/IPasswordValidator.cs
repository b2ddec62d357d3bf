/*
 * Compares a password with its re-entered copy, both as SecureString, and returns a string.
 */
using System.Security;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IPasswordValidator
    {
        string ValidateAreEqual(SecureString password, SecureString passwordVerification);
    }
}
