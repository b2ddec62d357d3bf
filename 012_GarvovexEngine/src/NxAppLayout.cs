using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The layout of an app, as GetAppLayout gives it.
	/// </summary>
	[JsonObject]
	[ValueClass]
	public class NxAppLayout : AbstractStructure
	{
		[JsonProperty("qTitle")]
		public string Title { get => Get<string>("qTitle"); set => Set("qTitle", value); }
	}
}
