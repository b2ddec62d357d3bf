/*
 * Looks up command validators by the Name each one reports, matching the names listed in a
 * CommandAttribute's Validators.
 */
using System.Collections.Generic;

namespace Garvovex.Burn.Common.CommandLine
{
    public class CommandValidatorFactory : ICommandValidatorFactory
    {
        private readonly Dictionary<string, ICommandValidator> _validators;

        public CommandValidatorFactory(IEnumerable<ICommandValidator> validators)
        {
            _validators = new Dictionary<string, ICommandValidator>();
            foreach(var validator in validators)
            {
                // Two validators with the same name, or a null name, throw here during
                // construction.
                _validators.Add(validator.Name, validator);
            }
        }

        public ICommandValidator GetValidator(string validatorName)
        {
            // An unknown name leaves validator null, and that null is returned; names match
            // case-sensitively.
            _validators.TryGetValue(validatorName, out var validator);
            return validator;
        }
    }
}
