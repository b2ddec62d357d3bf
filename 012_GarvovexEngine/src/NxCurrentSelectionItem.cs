using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine structure; its members are read and written by their engine names.
	/// </summary>
	[ValueClass]
	public class NxCurrentSelectionItem : AbstractStructure
	{
		[JsonProperty("qField")]
		public string Field { get => Get<string>("qField"); set => Set("qField", value); }

		[JsonProperty("qSelectedCount")]
		public int SelectedCount { get => Get<int>("qSelectedCount"); set => Set("qSelectedCount", value); }

		[JsonProperty("qSelected")]
		public string Selected { get => Get<string>("qSelected"); set => Set("qSelected", value); }
	}
}
