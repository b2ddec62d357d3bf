/*
 * Carries a report job: its id, template, string parameters and output settings, plus a settable
 * status, error text and external path.
 */
using System;
using System.Collections.Generic;
using Garvovex.Printing.Sense.Core.Producer;
using Garvovex.Printing.Sense.Core.Trees.Template;

namespace Garvovex.Printing.Sense.Core
{
    public class ReportRequest
    {
        public ReportRequest() { }

        public ReportRequest(Guid requestGuid, Template template, Dictionary<string, string> parameters,
            OutputSettings outputSettings)
        {
            // Only this constructor checks the id, and it stores the other arguments without null
            // checks; BaseCompositionService.Compose rejects a missing template later. The
            // parameterless constructor and the public setters leave every member unchecked.
            if (requestGuid == Guid.Empty)
            {
                throw new ArgumentException("The request ID must be a valid GUID", nameof(requestGuid));
            }

            RequestId = requestGuid;
            Template = template;
            Params = parameters;
            OutputSettings = outputSettings;
        }

        public Guid RequestId { get;  set; }

        public Template Template { get;  set; }

        public Dictionary<string, string> Params { get; set; }

        public OutputSettings OutputSettings { get; set; }

        public ReportRequestStatus Status { get; set; }

        public string Error { get; set; }
        public string ExternalPath { get; set; }
    }
}
