/*
 * When enabled, hands trimmed values that are HTTP or HTTPS URLs to
 * Validation.ValidateUrlIsNotLocalhost. Empty values pass, and so does every value when
 * shouldBlock is false.
 */
using System;
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using Validation = APIConnectorInterfaces.Helpers.Validation;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules 
{
    public class BlockHttpLocalhostUrlValidationRule : IValidationRule
    {
        private readonly bool _shouldBlock;

        public string Description => "HTTP(S) url must not be localhost.";

        public BlockHttpLocalhostUrlValidationRule(bool shouldBlock)
        {
            _shouldBlock = shouldBlock;
        }

        public void Run(string key, string value, string label)
        {
            if (String.IsNullOrEmpty(value))
            {
                return;
            }

            value = value.Trim();

            // Values that IsHttpOrHttps rejects skip the localhost check entirely and pass this
            // rule.
            if (_shouldBlock && Validation.IsHttpOrHttps(value))
            {
                Validation.ValidateUrlIsNotLocalhost(key, value);
            }
        }

        public bool OverridableBy(IValidationRule validationRule)
        {
            // Any other instance of this class, whatever its flag, counts as able to override this
            // one.
            return validationRule is BlockHttpLocalhostUrlValidationRule;
        }
    }
}
