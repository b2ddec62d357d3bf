/*
 * Converts one value to another; contravariant in input, covariant in output.
 */
namespace SelneTro.Logging.Utility
{
    public interface IConverter<in TIn, out TOut>
    {
        TOut Convert(TIn inVal);
    }
}
