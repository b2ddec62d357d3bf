/*
 * Result of report production: the file bytes, exception text, composition metadata and a check
 * for correct generation.
 */
using Garvovex.Printing.Filters;
using Garvovex.Printing.Producer;
using Garvovex.Printing.Util;

namespace Garvovex.Printing
{
	public interface IReportProductionResponse : IContentNodeResponse
	{
        byte[] FileContent { get; set; }
		string GenerationException { get; set; }
        CompositionMeta CompositionResult { get; set; }
		bool IsCorrectGeneration();
	}
}
