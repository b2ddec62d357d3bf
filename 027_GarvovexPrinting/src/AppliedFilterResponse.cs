/*
 * Marks a filter response as applied, with only the inherited execution time.
 */
namespace Garvovex.Printing
{
    public class AppliedFilterResponse : FilterResponse
    {
    }
}
