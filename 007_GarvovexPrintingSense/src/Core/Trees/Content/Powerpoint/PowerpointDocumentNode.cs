/*
 * A document root for PowerPoint output, carrying its PowerPoint settings.
 */
using Garvovex.Printing.Trees.Content;

namespace Garvovex.Printing.Sense.Core.Trees.Content.Powerpoint
{
    public class PowerpointDocumentNode : DocumentContentNode
    {
        public PowerpointSettings PowerpointSettings { get; set; }
    }
}
