/*
 * Full report request that adds connection strings and reload timestamps keyed by id, root cycle
 * properties, variable values, default empty-content text and parameters.
 */
using System;
using System.Collections.Generic;
using Garvovex.Printing.Filters;
using Garvovex.Printing.Producer;
using Garvovex.Printing.Trees.Template;
using Garvovex.Printing.Util;

namespace Garvovex.Printing
{
	public interface IReportRequest : IReportProductionRequest
	{
		Dictionary<Guid, string> ConnectionStrings { get; set; }
		Dictionary<Guid, DateTime?> DocumentReloadTimestamps { get; set; }
		List<RootCycleProperties> RootCycleproperties { get; set; }
		List<VariableBag> VariableValues { get; set; }
		string DefaultEmptyContentText { get; set; }
		/// <summary>
		/// TreeTransformationService passes these as the variable map of each transformation
		/// config.
		/// </summary>
		Dictionary<string, string> Params { get; set; }
	}
}
