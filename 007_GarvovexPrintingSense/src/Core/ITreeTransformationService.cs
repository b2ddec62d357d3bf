/*
 * Transforms the report tree from a report request or a node response.
 */
namespace Garvovex.Printing.Sense.Core
{
    public interface ITreeTransformationService
    {
        void Process(ReportRequest reportRequest);
        void Process(IContentNodeResponse contentNodeResponse);
    }
}
