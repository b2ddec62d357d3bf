using Newtonsoft.Json;

namespace Garvovex.Engine
{
    /// <summary>
    /// Cannot currently be used.<br />
    /// Currently Not Supported in Garvovex Sense, Garvovex aims to implement this functionality in a later release.<br />
    /// </summary>
    [ValueClass]
    public interface IOneAndOnlyOneSelection
    {
        /// <summary>
		/// Index of the selected element, if any.
		/// </summary>
		[JsonProperty(PropertyName = "qSelectedIndex")]
		int SelectedIndex { get; set; }

		/// <summary>
		/// Cardinality.
		/// </summary>
		[JsonProperty(PropertyName = "qCardinality")]
		int Cardinality { get; set; }

		/// <summary>
		/// Actual value of selected dimension, if any, equivalent to GetFieldValue.
		/// </summary>
		[JsonProperty(PropertyName = "qValue")]
		FieldValue Value { get; set; }
    }
}
