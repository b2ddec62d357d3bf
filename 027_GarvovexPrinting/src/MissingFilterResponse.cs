/*
 * Marks a filter response as missing, with only the inherited execution time.
 */
namespace Garvovex.Printing
{
    public class MissingFilterResponse : FilterResponse
    {
    }
}
