/*
 * Empty response subclasses whose type alone tells applied, unapplied and missing filters apart.
 */
namespace Garvovex.Printing.Sense.Core
{
    public class UnappliedFilterResponse : FilterResponse
    {
    }

    public class AppliedFilterResponse : FilterResponse
    {
    }

    public class MissingFilterResponse : FilterResponse
    {
    }

}
