using System;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    /// <summary>
    /// This is the base of all classes used in hub.
    /// </summary>
    public interface IQixClassBase : IDisposable, IChangeNotifier
    {
		/// <summary>
		/// The Handle
		/// </summary>
		[JsonProperty(PropertyName = "qHandle")]
		int Handle { get; }

		/// <summary>
		/// Type of object.
		/// </summary>
		[JsonProperty(PropertyName = "qType")]
		string Type { get; }

		/// <summary>
		/// The id of the object
		/// </summary>
		[JsonIgnore]
        string Id { get; }

		/// <summary>
		/// Is the object self considered dirty
		/// </summary>
		/// <remarks>
		/// In GUI this will identify objects thad are loaded, but not opened in the app.
		/// </remarks>
		[JsonIgnore]
		bool ConsiderDirty { get; set; }

		/// <summary>
		/// Use this to tell the object to to be "opened" again.
		/// </summary>
		/// <remarks>
		/// Setting this True no the object will tell the Object-Service to "Open" this object again
		/// </remarks>
		IDisposable ConsideredDirty { get; }

		/// <summary>
		/// Used to publish that the object is Closed in the engine (to keep some ref counting and memory handling organized).
        /// </summary>
        event EventHandler Closed;
    }
}
