/*
 * Creates SAML validator instances through a single parameterless method.
 */
namespace SelneTro.Common.Communication.SAML
{
    public interface ISamlValidatorFactory
    {
        ISamlValidator Create();
    }
}
