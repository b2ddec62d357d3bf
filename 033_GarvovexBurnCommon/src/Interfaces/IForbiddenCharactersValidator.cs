/*
 * Checks text for disallowed characters: a SecureString password against a caller-given set, or
 * plain input for square brackets. Both return a string.
 */
using System.Collections.Generic;
using System.Security;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IForbiddenCharactersValidator
    {
        string Validate(IEnumerable<char> charactersToExclude, SecureString passwordToValidate);
        string ValidateAgainstOpenCloseSquareBracket(string input);
    }
}
