/*
 * Throws ArgumentNullException with the given parameter name when the value is null; otherwise it
 * returns and does nothing.
 */
using System;

namespace SelneTro.Logging.Utility
{
    public static class ParameterUtility
    {
        public static void CheckNotNull(object parameter, string parameterName)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }
    }
}
