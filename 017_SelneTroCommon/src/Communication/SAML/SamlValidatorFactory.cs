/*
 * Returns a new validator per call, so each one starts with empty findings.
 */
namespace SelneTro.Common.Communication.SAML
{
    public class SamlValidatorFactory : ISamlValidatorFactory
    {
        public ISamlValidator Create()
        {
            return new SamlValidator();
        }
    }
}
