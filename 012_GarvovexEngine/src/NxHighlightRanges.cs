/*
 * Wraps a sequence of character ranges under the JSON key qRanges, and the sequence starts null
 * until set.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxHighlightRanges: INxHighlightRanges
    {
        private IEnumerable<CharRange> _ranges;

        [JsonProperty("qRanges")]
        public IEnumerable<CharRange> Ranges { get => _ranges; set => _ranges = value; }
    }
}
