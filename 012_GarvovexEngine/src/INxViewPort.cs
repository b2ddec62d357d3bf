using Newtonsoft.Json;

namespace Garvovex.Engine
{
    /// <summary>
    /// Contains information about how much space an object has, a value of 0 means no restriction and that the engine can decide. 
    /// </summary>
	[ValueClass]
    public interface INxViewPort
    {
		/// <summary>
		/// Width restriction, 0 means no restriction.
		/// </summary>
		[JsonProperty(PropertyName = "qWidth")]
		int Width { get; set; }

		/// <summary>
		/// Height restriction, 0 means no restriction.
		/// </summary>
		[JsonProperty(PropertyName = "qHeight")]
		int Height { get; set; }
        
		/// <summary>
		/// Zoom level for the implicit zoom.
		/// </summary>
		[JsonProperty(PropertyName = "qZoomLevel")]
		int ZoomLevel { get; set; }
    }
}
