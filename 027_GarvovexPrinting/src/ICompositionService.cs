/*
 * Declares two contracts: a service that composes a report production request asynchronously, and
 * a composer that writes a template and content tree to a stream and returns composition metadata.
 */
using System.IO;
using System.Threading.Tasks;
using Garvovex.Printing.Producer;
using Garvovex.Printing.Trees;
using Garvovex.Printing.Trees.Template;

namespace Garvovex.Printing
{
	public interface ICompositionService
	{
		Task Compose(IReportProductionRequest reportRequest);
	}
}

namespace Garvovex.Printing.Producer
{
	public interface IComposer
	{

		CompositionMeta Compose(Stream outputStream, Template template, ContentTree contentTree, OutputSettings settings);
	}
}
