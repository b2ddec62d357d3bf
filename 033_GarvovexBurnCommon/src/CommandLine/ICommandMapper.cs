/*
 * Converts a switch's raw text into the value stored on its property.
 */
namespace Garvovex.Burn.Common.CommandLine
{
    public interface ICommandMapper
    {
        object Map(string value);
    }
}
