/*
 * Declares two JSON structures built on IAbstractStructure: a list-object selection with path,
 * mode flags and values, and an uploaded object that pairs an added object with a blob identifier.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Garvovex.Engine
{
	[Newtonsoft.Json.JsonObjectAttribute()]
	[ValueClass]
	public interface INxListObjectSelect:IAbstractStructure
	{
		[JsonProperty("qPath")]
		string Path { get; set; }

		[JsonProperty("qToggleMode")]
		bool ToggleMode { get; set; }

		[JsonProperty("qSoftLock")]
		bool SoftLock { get; set; }

		/// <summary>
		/// Values is an int sequence, serialized as a JSON array under the key qValues.
		/// </summary>
		[JsonProperty("qValues")]
		IEnumerable<int> Values { get; set; }

	}
}
namespace Garvovex.Engine
{
	[Newtonsoft.Json.JsonObjectAttribute()]
	[ValueClass]
	public interface INxQrsUploadedObject:IAbstractStructure
	{
		[JsonProperty("qQrsObject")]
		NxQrsAddedObject QrsObject { get; set; }

		[JsonProperty("qBlobID")]
		string BlobID { get; set; }

	}
}
