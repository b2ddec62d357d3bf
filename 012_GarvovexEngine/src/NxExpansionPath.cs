/*
 * Pairs a left flag with a sequence of cell marks, mapped to the JSON keys qLeft and qPositions.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxExpansionPath: INxExpansionPath
    {
        private bool _left;
        /// <summary>
        /// Starts null, because no empty default is given here.
        /// </summary>
        private IEnumerable<NxCellMark> _positions;

        [JsonProperty("qLeft")]
        public bool Left { get => _left; set => _left = value; }

        [JsonProperty("qPositions")]
        public IEnumerable<NxCellMark> Positions { get => _positions; set => _positions = value; }
    }
}
