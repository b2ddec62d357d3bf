/*
 * Defines a dimension inline: its grouping, field definitions with labels, per-field sort criteria
 * and number formats, a reverse-sort flag, the active field index, a label expression and an
 * alias. Values live in the base structure and are read and written by Get and Set under the same
 * key as each JsonProperty name. The PropertiesFor attribute names the dimension info type by a
 * full name string, which a rename of that type would not update.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject, ValueClass]
    [PropertiesFor("Garvovex.Engine.NxDimensionInfo")]
    public class NxInlineDimensionDef : AbstractStructure, INxInlineDimensionDef
    {
        [JsonProperty("qGrouping")]
        public NxGrpType Grouping { get => Get<NxGrpType>("qGrouping"); set => Set("qGrouping", value); }

        [JsonProperty("qFieldDefs")]
        public IEnumerable<string> FieldDefs { get => Get<IEnumerable<string>>("qFieldDefs"); set => Set("qFieldDefs", value); }

        [JsonProperty("qFieldLabels")]
        public IEnumerable<string> FieldLabels { get => Get<IEnumerable<string>>("qFieldLabels"); set => Set("qFieldLabels", value); }

        [JsonProperty("qSortCriterias")]
        public IEnumerable<SortCriteria> SortCriterias { get => Get<IEnumerable<SortCriteria>>("qSortCriterias"); set => Set("qSortCriterias", value); }

        [JsonProperty("qNumberPresentations")]
        public IEnumerable<FieldAttributes> NumberPresentations { get => Get<IEnumerable<FieldAttributes>>("qNumberPresentations"); set => Set("qNumberPresentations", value); }

        [JsonProperty("qReverseSort")]
        public bool ReverseSort { get => Get<bool>("qReverseSort"); set => Set("qReverseSort", value); }

        /// <summary>
        /// An int index, and nothing here checks it against the length of FieldDefs.
        /// </summary>
        [JsonProperty("qActiveField")]
        public int ActiveField { get => Get<int>("qActiveField"); set => Set("qActiveField", value); }

        [JsonProperty("qLabelExpression")]
        public string LabelExpression { get => Get<string>("qLabelExpression"); set => Set("qLabelExpression", value); }

        [JsonProperty("qAlias")]
        public string Alias { get => Get<string>("qAlias"); set => Set("qAlias", value); }

        public NxInlineDimensionDef()
        {
            // All four list properties get empty sequences, so a new dimension starts with empty
            // lists rather than unset ones. This class does not keep their lengths in step with
            // one another.
            Set("qFieldDefs", Enumerable.Empty<string>());
            Set("qFieldLabels", Enumerable.Empty<string>());
            Set("qSortCriterias", Enumerable.Empty<SortCriteria>());
            Set("qNumberPresentations", Enumerable.Empty<FieldAttributes>());
        }
    }
}
