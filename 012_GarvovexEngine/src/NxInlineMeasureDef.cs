/*
 * Defines a measure inline: label, description, tags, grouping, the definition and its number
 * format, relative and brutal-sum flags, an aggregation function, an accumulation count, reverse
 * sort, a list of expressions with an active index, and a label expression. Each property stores
 * its value in the base structure through Get and Set, keyed by its JSON name. The PropertiesFor
 * attribute refers to the measure info type by a full name string, so renaming that type would not
 * update it.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject, ValueClass]
    [PropertiesFor("Garvovex.Engine.NxMeasureInfo")]
    public class NxInlineMeasureDef : AbstractStructure, INxInlineMeasureDef
    {
        [JsonProperty("qLabel")]
        public string Label { get => Get<string>("qLabel"); set => Set("qLabel", value); }

        [JsonProperty("qDescription")]
        public string Description { get => Get<string>("qDescription"); set => Set("qDescription", value); }

        [JsonProperty("qTags")]
        public IEnumerable<string> Tags { get => Get<IEnumerable<string>>("qTags"); set => Set("qTags", value); }

        [JsonProperty("qGrouping")]
        public NxGrpType Grouping { get => Get<NxGrpType>("qGrouping"); set => Set("qGrouping", value); }

        [JsonProperty("qDef")]
        public string Def { get => Get<string>("qDef"); set => Set("qDef", value); }

        [JsonProperty("qNumFormat")]
        public FieldAttributes NumFormat { get => Get<FieldAttributes>("qNumFormat"); set => Set("qNumFormat", value); }

        [JsonProperty("qRelative")]
        public bool Relative { get => Get<bool>("qRelative"); set => Set("qRelative", value); }

        [JsonProperty("qBrutalSum")]
        public bool BrutalSum { get => Get<bool>("qBrutalSum"); set => Set("qBrutalSum", value); }

        [JsonProperty("qAggrFunc")]
        public string AggrFunc { get => Get<string>("qAggrFunc"); set => Set("qAggrFunc", value); }

        /// <summary>
        /// Stored as an int rather than a bool, so any integer passes through unchecked.
        /// </summary>
        [JsonProperty("qAccumulate")]
        public int Accumulate { get => Get<int>("qAccumulate"); set => Set("qAccumulate", value); }

        [JsonProperty("qReverseSort")]
        public bool ReverseSort { get => Get<bool>("qReverseSort"); set => Set("qReverseSort", value); }

        /// <summary>
        /// An index into Expressions, and no bounds check is made against that list.
        /// </summary>
        [JsonProperty("qActiveExpression")]
        public int ActiveExpression { get => Get<int>("qActiveExpression"); set => Set("qActiveExpression", value); }

        [JsonProperty("qExpressions")]
        public IEnumerable<string> Expressions { get => Get<IEnumerable<string>>("qExpressions"); set => Set("qExpressions", value); }

        [JsonProperty("qLabelExpression")]
        public string LabelExpression { get => Get<string>("qLabelExpression"); set => Set("qLabelExpression", value); }

        public NxInlineMeasureDef()
        {
            // Only Tags and Expressions get empty defaults here; the string, number-format, flag
            // and index properties get none.
            Set("qTags", Enumerable.Empty<string>());
            Set("qExpressions", Enumerable.Empty<string>());
        }
    }
}
