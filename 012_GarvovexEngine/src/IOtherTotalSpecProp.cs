using Newtonsoft.Json;

namespace Garvovex.Engine
{
    /// <summary>
    /// TR:
    /// Settings for the `others` group and the totals of a hypercube.
    /// </summary>
    [ValueClass]
    public interface IOtherTotalSpecProp
    {
        /// <summary>
        /// TR:
        /// Determines the sorting placement of the `others` or `missing values` group.
        /// </summary>
		[JsonProperty(PropertyName = "qOtherMode")]
		OtherMode OtherMode { get; set; }

        /// <summary>
        /// TR:
        /// Set the label of the `others` or `missing values` group.
        /// </summary>
		[JsonProperty(PropertyName = "qOtherCounted")]
		ValueExpr OtherCounted { get; set; }

        /// <summary>
        /// TR:
        /// Sets the limit after which the values are consolidated as `others` value.
        /// </summary>
		[JsonProperty(PropertyName = "qOtherLimit")]
		ValueExpr OtherLimit { get; set; }

        /// <summary>
        /// TR:
        /// Describes how the limit should be applied, for instance, 'fixed count' or 'relative percentage' of the total result.
        /// </summary>
		[JsonProperty(PropertyName = "qOtherLimitMode")]
		OtherLimitMode OtherLimitMode { get; set; }

        /// <summary>
        /// TR:
        /// When true, no `others` value is shown. The object is probably headless; hypercube calculated but not visible.
        /// </summary>
		[JsonProperty(PropertyName = "qSuppressOther")]
		bool SuppressOther { get; set; }

        /// <summary>
        /// TR:
        /// Always shows the `others` or `missing values` group even if the result is false.
        /// </summary>
		[JsonProperty(PropertyName = "qForceBadValueKeeping")]
		bool ForceBadValueKeeping { get; set; }

        /// <summary>
        /// TR:
        /// If the treatment of an `others` value might be wrong as the engine has not been able to perfectly
        /// calculate grouping, still apply the `others` treatment. Applies in certain edge cases of
        /// multidimensional `others`.
        /// </summary>
		[JsonProperty(PropertyName = "qApplyEvenWhenPossiblyWrongResult")]
		bool ApplyEvenWhenPossiblyWrongResult { get; set; }

        /// <summary>
        /// TR:
        /// Achieves the same calculation of others in different picasso object when used over the same dimension (qFallbackTitle).
        /// </summary>
		[JsonProperty(PropertyName = "qGlobalOtherGrouping")]
		bool GlobalOtherGrouping { get; set; }

        /// <summary>
        /// TR:
        /// From Garvovex Sense April 2018 onwards this property is not used.
        /// </summary>
		[JsonProperty(PropertyName = "qOtherCollapseInnerDimensions")]
		bool OtherCollapseInnerDimensions { get; set; }

        /// <summary>
        /// TR:
        /// Determines the sorting method of the `others` or `missing values` group.
        /// </summary>
		[JsonProperty(PropertyName = "qOtherSortMode")]
		OtherSortMode OtherSortMode { get; set; }

        /// <summary>
        /// TR:
        /// Determines the totals method of a hypercube.
        /// </summary>
		[JsonProperty(PropertyName = "qTotalMode")]
		TotalMode TotalMode { get; set; }

        /// <summary>
        /// TR:
        /// Get/set other total specifications.
        /// </summary>
		[JsonProperty(PropertyName = "qReferencedExpression")]
		StringExpr ReferencedExpression { get; set; }
    }
}
