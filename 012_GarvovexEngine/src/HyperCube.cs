/*
 * Holds a hypercube layout, paired by type name with HyperCubeDef, whose values live in the
 * inherited AbstractStructure store under the same strings as their JSON names. It carries size
 * and error data, per-dimension and per-measure info, and three kinds of data page sequence. It
 * also holds sort and column order lists, a grand total row, and mode, left dimension count,
 * indent and expansion settings. The constructor seeds all nine sequence-typed keys with empty
 * sequences, while scalar and object keys get no stored value until set.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    [LayoutFor("Garvovex.Engine.HyperCubeDef")]
    public class HyperCube : AbstractStructure, IHyperCube
    {
        [JsonProperty("qStateName")]
        public string StateName
        {
            get
            {
                return Get<string>("qStateName");
            }
            set
            {
                Set<string>("qStateName", value);
            }
        }

        [JsonProperty("qSize")]
        public Size Size
        {
            get
            {
                return Get<Size>("qSize");
            }
            set
            {
                Set<Size>("qSize", value);
            }
        }

        [JsonProperty("qError")]
        public NxValidationError Error
        {
            get
            {
                return Get<NxValidationError>("qError");
            }
            set
            {
                Set<NxValidationError>("qError", value);
            }
        }

        /// <summary>
        /// Like every sequence here, IEnumerable offers no Add, so changing the contents means
        /// building a new sequence and passing it to the setter.
        /// </summary>
        [JsonProperty("qDimensionInfo")]
        public IEnumerable<NxDimensionInfo> DimensionInfo
        {
            get
            {
                return Get<IEnumerable<NxDimensionInfo>>("qDimensionInfo");
            }
            set
            {
                Set<IEnumerable<NxDimensionInfo>>("qDimensionInfo", value);
            }
        }

        [JsonProperty("qMeasureInfo")]
        public IEnumerable<NxMeasureInfo> MeasureInfo
        {
            get
            {
                return Get<IEnumerable<NxMeasureInfo>>("qMeasureInfo");
            }
            set
            {
                Set<IEnumerable<NxMeasureInfo>>("qMeasureInfo", value);
            }
        }

        /// <summary>
        /// EffectiveInterColumnSortOrder and ColumnOrder are both int sequences under different
        /// keys; setting one leaves the other as it was.
        /// </summary>
        [JsonProperty("qEffectiveInterColumnSortOrder")]
        public IEnumerable<int> EffectiveInterColumnSortOrder
        {
            get
            {
                return Get<IEnumerable<int>>("qEffectiveInterColumnSortOrder");
            }
            set
            {
                Set<IEnumerable<int>>("qEffectiveInterColumnSortOrder", value);
            }
        }

        [JsonProperty("qGrandTotalRow")]
        public IEnumerable<NxCell> GrandTotalRow
        {
            get
            {
                return Get<IEnumerable<NxCell>>("qGrandTotalRow");
            }
            set
            {
                Set<IEnumerable<NxCell>>("qGrandTotalRow", value);
            }
        }

        /// <summary>
        /// DataPages, PivotDataPages and StackedDataPages are separate keys with separate element
        /// types, and nothing in this class ties any of them to Mode, so which ones hold data
        /// depends on what fills them.
        /// </summary>
        [JsonProperty("qDataPages")]
        public IEnumerable<NxDataPage> DataPages
        {
            get
            {
                return Get<IEnumerable<NxDataPage>>("qDataPages");
            }
            set
            {
                Set<IEnumerable<NxDataPage>>("qDataPages", value);
            }
        }

        [JsonProperty("qPivotDataPages")]
        public IEnumerable<NxPivotPage> PivotDataPages
        {
            get
            {
                return Get<IEnumerable<NxPivotPage>>("qPivotDataPages");
            }
            set
            {
                Set<IEnumerable<NxPivotPage>>("qPivotDataPages", value);
            }
        }

        [JsonProperty("qStackedDataPages")]
        public IEnumerable<NxStackPage> StackedDataPages
        {
            get
            {
                return Get<IEnumerable<NxStackPage>>("qStackedDataPages");
            }
            set
            {
                Set<IEnumerable<NxStackPage>>("qStackedDataPages", value);
            }
        }

        [JsonProperty("qMode")]
        public NxHypercubeMode  Mode
        {
            get
            {
                return Get<NxHypercubeMode>("qMode");
            }
            set
            {
                Set<NxHypercubeMode>("qMode", value);
            }
        }

        /// <summary>
        /// NoOfLeftDims is read with Get&lt;int&gt;; no default is stored, so an unset count
        /// depends on how AbstractStructure answers a missing key.
        /// </summary>
        [JsonProperty("qNoOfLeftDims")]
        public int  NoOfLeftDims
        {
            get
            {
                return Get<int>("qNoOfLeftDims");
            }
            set
            {
                Set<int>("qNoOfLeftDims", value);
            }
        }

        [JsonProperty("qIndentMode")]
        public bool  IndentMode
        {
            get
            {
                return Get<bool>("qIndentMode");
            }
            set
            {
                Set<bool>("qIndentMode", value);
            }
        }

        /// <summary>
        /// LastExpandedPos holds an NxCellPosition object that the constructor leaves unset.
        /// </summary>
        [JsonProperty("qLastExpandedPos")]
        public NxCellPosition LastExpandedPos
        {
            get
            {
                return Get<NxCellPosition>("qLastExpandedPos");
            }
            set
            {
                Set<NxCellPosition>("qLastExpandedPos", value);
            }
        }
        [JsonProperty("qHasOtherValues")]
        public bool  HasOtherValues
        {
            get
            {
                return Get<bool>("qHasOtherValues");
            }
            set
            {
                Set<bool>("qHasOtherValues", value);
            }
        }

        /// <summary>
        /// Title and CalcCondMsg are plain strings with no value stored at construction.
        /// </summary>
        [JsonProperty("qTitle")]
        public string  Title
        {
            get
            {
                return Get<string>("qTitle");
            }
            set
            {
                Set<string>("qTitle", value);
            }
        }

        [JsonProperty("qTreeNodesOnDim")]
        public IEnumerable<int> TreeNodesOnDim
        {
            get
            {
                return Get<IEnumerable<int>>("qTreeNodesOnDim");
            }
            set
            {
                Set<IEnumerable<int>>("qTreeNodesOnDim", value);
            }
        }

        [JsonProperty("qCalcCondMsg")]
        public string  CalcCondMsg
        {
            get
            {
                return Get<string>("qCalcCondMsg");
            }
            set
            {
                Set<string>("qCalcCondMsg", value);
            }
        }

        [JsonProperty("qColumnOrder")]
        public IEnumerable<int> ColumnOrder
        {
            get
            {
                return Get<IEnumerable<int>>("qColumnOrder");
            }
            set
            {
                Set<IEnumerable<int>>("qColumnOrder", value);
            }
        }

        /// <summary>
        /// Seeding empty sequences lets callers enumerate each collection on a new instance without
        /// a null check, for example counting DataPages to get 0, as long as Get returns what Set
        /// stored.
        /// </summary>
        public HyperCube()
        {
            // Enumerable.Empty returns a cached empty instance per element type, so every new
            // HyperCube shares it; sharing causes no cross-talk, since an empty sequence has
            // nothing to change.
            Set<IEnumerable<NxDimensionInfo>>("qDimensionInfo", Enumerable.Empty<NxDimensionInfo>());
            Set<IEnumerable<NxMeasureInfo>>("qMeasureInfo", Enumerable.Empty<NxMeasureInfo>());
            Set<IEnumerable<int>>("qEffectiveInterColumnSortOrder", Enumerable.Empty<int>());
            Set<IEnumerable<NxCell>>("qGrandTotalRow", Enumerable.Empty<NxCell>());
            // The three page collections are seeded alike, so a cube of any Mode starts with all
            // of them empty.
            Set<IEnumerable<NxDataPage>>("qDataPages", Enumerable.Empty<NxDataPage>());
            Set<IEnumerable<NxPivotPage>>("qPivotDataPages", Enumerable.Empty<NxPivotPage>());
            Set<IEnumerable<NxStackPage>>("qStackedDataPages", Enumerable.Empty<NxStackPage>());
            // TreeNodesOnDim and ColumnOrder finish the nine seeded keys; scalar keys such as
            // qSize, qMode or qTitle are given no value here.
            Set<IEnumerable<int>>("qTreeNodesOnDim", Enumerable.Empty<int>());
            Set<IEnumerable<int>>("qColumnOrder", Enumerable.Empty<int>());
        }
    }
}
