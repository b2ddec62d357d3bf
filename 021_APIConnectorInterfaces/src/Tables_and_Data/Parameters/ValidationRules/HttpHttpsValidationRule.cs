/*
 * Checks the scheme of a trimmed URL with the Validation helpers. With shouldBlockHttp only HTTPS
 * is accepted, otherwise HTTP or HTTPS; empty values pass.
 */
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using System;
using Validation = APIConnectorInterfaces.Helpers.Validation;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules 
{ 
    public class HttpHttpsValidationRule : IValidationRule
    {
        private readonly bool _shouldBlockHttp;

        public string Description => _shouldBlockHttp ? "String must be a https" : "String must be a http or https.";

        public HttpHttpsValidationRule(bool shouldBlockHttp)
        {
            _shouldBlockHttp = shouldBlockHttp;
        }
        public void Run(string key, string value, string label)
        {
            if (String.IsNullOrEmpty(value))
            {
                return;
            }

            value = value.Trim();

            // With the flag on, an http URL fails even though the other branch would accept it.
            // Both messages name the key, not the label.
            if (_shouldBlockHttp)
            {
                if (!Validation.IsHttps(value))
                {
                    throw new APIConnectorInvalidParameterException("The " + key + " must be https", key, this);
                }
            }
            else if (!Validation.IsHttpOrHttps(value))
            {
                throw new APIConnectorInvalidParameterException("The " + key + " must be http or https", key, this);
            }
        }

        public bool OverridableBy(IValidationRule validationRule)
        {
            // Any other instance of this class overrides this one, regardless of its flag.
            return validationRule is HttpHttpsValidationRule;
        }
    }
}
