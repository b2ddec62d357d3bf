/*
 * Empty abstract base from which report destination types derive.
 */
namespace Garvovex.Printing
{
    public abstract class ReportDestination
    {
    }
}
