using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Standard information structure returned by most methods. Includes the id and type of the returned object.
	/// </summary>
	[ValueClass]
    public interface IObjectInterface
    {
		/// <summary>
		/// Object type.
		/// </summary>
		[JsonProperty(PropertyName = "qType")]
		string Type { get; set; }
        
        /// <summary>
        /// Unique session handle, can be used in other methods. See <c>GetObjectAsync(QixClassBase, Int32)</c>.
        /// </summary>
		[JsonProperty(PropertyName = "qHandle")]
		int Handle { get; set; }

		/// <summary>
		/// Internal type.
		/// </summary>
		[JsonProperty(PropertyName = "qGenericType")]
		string GenericType { get; set; }

		/// <summary>
		/// Internal id. Can be used for backward compatibility. This id might change.
		/// </summary>
		[JsonProperty(PropertyName = "qGenericId")]
		string GenericId { get; set; }
    }
}
