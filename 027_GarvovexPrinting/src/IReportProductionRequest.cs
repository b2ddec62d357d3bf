using Garvovex.Printing.Filters;
using Garvovex.Printing.Producer;
using Garvovex.Printing.Trees;
using Garvovex.Printing.Trees.Template;
using Garvovex.Printing.Util;

namespace Garvovex.Printing
{
	/// <summary>
	/// A report request that is sent to a <see cref="ICompositionService"/> for production to an output file. This does not contain connection strings as they are not needed for composition.
	/// </summary>
    public interface IReportProductionRequest : IContentNodeRequest
	{
		/// <summary>
		/// Template, content tree and settings are all composition needs; the content tree should
		/// be fully resolved first.
		/// </summary>
		Template Template { get; set; }
		ContentTree ContentTree { get; set; }
		OutputSettings OutputSettings { get; set; }
    }
}
