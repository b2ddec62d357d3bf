/*
 * Starts a report transformation, filters and applies content node responses, and stops a
 * transformation by request id.
 */
namespace Garvovex.Printing
{
	public interface ITreeTransformationService
	{
		void Process(IReportRequest reportRequest);
        bool Accepts(IContentNodeResponse contentnNodeResponse);
        void Process(IContentNodeResponse contentNodeResponse);
		bool Stop(System.Guid requestId);
	}
}
