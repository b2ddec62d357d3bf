/*
 * Request that describes one report production run: template, output settings, parameters,
 * Guid-keyed connection strings and related state. Construction assigns a fresh RequestId and
 * creates empty Params and ConnectionStrings. The other collections and ContentTree stay null
 * until they are assigned.
 */
using System;
using System.Collections.Generic;
using Garvovex.Printing.Producer;

namespace Garvovex.Printing
{
    public class ReportRequest : BaseContentNodeRequest, IReportRequest, IReportProductionRequest, IContentNodeRequest, IContentRequest
    {
        /// <summary>
        /// The base receives an empty Guid and an empty string along with the execution id.
        /// </summary>
        public ReportRequest(Guid executionId, ContentNodeEmptyStrategy emptyStrategy, string defaultEmptyContentText) : base(Guid.Empty, string.Empty, executionId)
        {
            // Each instance gets a new id, even when requests share an execution id.
            RequestId = System.Guid.NewGuid();
            Params = new Dictionary<string, string>();
            ConnectionStrings = new Dictionary<Guid, string>();
            EmptyStrategy = emptyStrategy;
            DefaultEmptyContentText = defaultEmptyContentText;
        }

        /// <summary>
        /// Chains to the first constructor, so the ids and dictionaries exist before Template and
        /// OutputSettings are set.
        /// </summary>
        public ReportRequest(Garvovex.Printing.Trees.Template.Template template, OutputSettings outputSettings, Guid executionId, ContentNodeEmptyStrategy emptyStrategy, string defaultEmptyContentText) : this(executionId, emptyStrategy, defaultEmptyContentText)
        {
            Template = template;
            OutputSettings = outputSettings;
        }

        public Garvovex.Printing.Trees.Template.Template Template { get; set; }

        public Garvovex.Printing.Trees.ContentTree ContentTree { get; set; }

        public Dictionary<string, string> Params { get; set; }

        /// <summary>
        /// Neither constructor sets this, so it is null until assigned.
        /// </summary>
        public ReportDestination[] ReportDestinations { get; set; }

        public OutputSettings OutputSettings { get; set; }
        public string Error { get; set; }
        public string ExternalPath { get; set; }

        public Dictionary<Guid, string> ConnectionStrings { get; set; }
        public Dictionary<Guid, DateTime?> DocumentReloadTimestamps { get; set; }
        public List<RootCycleProperties> RootCycleproperties { get; set; }
        public List<VariableBag> VariableValues { get; set; }
        public string DefaultEmptyContentText { get; set; }
    }
}
