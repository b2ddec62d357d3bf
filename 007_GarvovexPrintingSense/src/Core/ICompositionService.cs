/*
 * A service that composes the report described by a report request.
 */
namespace Garvovex.Printing.Sense.Core
{
    public interface ICompositionService
    {
        void Compose(ReportRequest reportRequest);
    }
}
