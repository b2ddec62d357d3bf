/*
 * Gives access to the properties of the global logging context.
 */
namespace SelneTro.Logging
{
    public interface IGlobalContext
    {
        IGlobalContextProperties Properties { get; }
    }
}
