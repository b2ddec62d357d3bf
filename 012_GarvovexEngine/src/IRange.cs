using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Input for range text search.
	/// </summary>
	[ValueClass]
    public interface IRange
    {
		/// <summary>
		/// Min value.
		/// </summary>
		[JsonProperty(PropertyName = "qMin")]
		double Min { get; set; }

		/// <summary>
		/// Max value.
		/// </summary>
		[JsonProperty(PropertyName = "qMax")]
		double Max { get; set; }

		/// <summary>
		/// Min value is included in the range?
		/// </summary>
		[JsonProperty(PropertyName = "qMinInclEq")]
		bool MinInclEq { get; set; }

		/// <summary>
		/// Max value is included in the range?
		/// </summary>
		[JsonProperty(PropertyName = "qMaxInclEq")]
		bool MaxInclEq { get; set; }
    }
}
