/*
 * Requires a trimmed, non-empty value to pass Validation.IsHttps when allowHttpsOnly is set; with
 * the flag off, every value passes.
 */
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using System;
using Validation = APIConnectorInterfaces.Helpers.Validation;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules
{ 
    public class HttpsOnlyValidationRule : IValidationRule
    {
        private readonly bool _allowHttpsOnly;

        public string Description => "Url must be HTTPS.";

        public HttpsOnlyValidationRule(bool allowHttpsOnly)
        {
            _allowHttpsOnly = allowHttpsOnly;
        }
        public void Run(string key, string value, string label)
        {
            if (String.IsNullOrEmpty(value))
            {
                return;
            }

            value = value.Trim();

            // The error text uses the key rather than the label.
            if (_allowHttpsOnly && !Validation.IsHttps(value))
            {
                throw new APIConnectorInvalidParameterException("The " + key + " must be https", key, this);
            }
        }

        public bool OverridableBy(IValidationRule validationRule)
        {
            return validationRule is HttpsOnlyValidationRule;
        }
    }
}
