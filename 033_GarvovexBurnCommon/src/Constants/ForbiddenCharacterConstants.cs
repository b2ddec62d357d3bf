/*
 * Ten punctuation characters, including quotes, slashes and angle brackets, marked for exclusion.
 */
using System.Collections.Generic;

namespace Garvovex.Burn.Common.Constants
{
    public class ForbiddenCharacterConstants
    {
        public static readonly List<char> CharactersToExclude = new List<char> { '\'', '"', '\\', '/', '>', '<', ';', ':', ',', '.' };
    }
}
