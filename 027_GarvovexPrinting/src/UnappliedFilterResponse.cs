/*
 * Marks a filter response as unapplied, with only the inherited execution time.
 */
namespace Garvovex.Printing
{
    public class UnappliedFilterResponse : FilterResponse
    {
    }
}
