using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine structure; its members are read and written by their engine names.
	/// </summary>
	[ValueClass]
	public class NxContainerEntry : AbstractStructure, INxContainerEntry
	{
		[JsonProperty("qInfo")]
		public NxInfo Info { get => Get<NxInfo>("qInfo"); set => Set("qInfo", value); }

		[JsonProperty("qMeta")]
		public NxMeta Meta { get => Get<NxMeta>("qMeta"); set => Set("qMeta", value); }
	}
}
