/*
 * Names which end of a range is meant: minimum or maximum.
 */
namespace SelneTro.Common.Configuration
{
    public enum Bound
    {
        Minimum,
        Maximum
    }
}
