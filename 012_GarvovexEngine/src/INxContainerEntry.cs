using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// An entry of a container object.
	/// </summary>
	public interface INxContainerEntry : IAbstractStructure
	{
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }

		[JsonProperty("qMeta")]
		NxMeta Meta { get; set; }
	}
}
