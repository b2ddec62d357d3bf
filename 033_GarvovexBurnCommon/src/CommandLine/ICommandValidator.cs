/*
 * Name-keyed command checks. The second interface has identical members but is not accepted by
 * CommandValidatorFactory.
 */
namespace Garvovex.Burn.Common.CommandLine
{
    public interface ICommandValidator
    {
        string Name { get; }
        bool Validate(ICommandEntity commandEntity, params object[] objects);
    }

    public interface ICommandRequiredValidator
    {
        string Name { get; }

        bool Validate(ICommandEntity commandEntity, params object[] objects);
    }
}
