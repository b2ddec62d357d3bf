/*
 * Resolves the validator names from CommandAttribute.Validators to validator objects.
 */
namespace Garvovex.Burn.Common.CommandLine
{
    public interface ICommandValidatorFactory
    {
        ICommandValidator GetValidator(string validatorName);
    }
}
