/*
 * Describes a list-object selection whose properties keep their values in the base class through
 * keyed Get and Set, under the same keys used for JSON. The constructor seeds defaults so toggle
 * mode, soft lock and values start as false, false and an empty sequence; qPath gets none.
 */
namespace Garvovex.Engine
{
	using System.Collections.Generic;
	using System.Linq;
	using Newtonsoft.Json;

	[JsonObject]
	[ValueClass]
	public class NxListObjectSelect : AbstractStructure, INxListObjectSelect
	{
		public NxListObjectSelect()
		{
			Set("qToggleMode", false);
			Set("qSoftLock", false);
			Set("qValues", Enumerable.Empty<int>());
		}

		[JsonProperty("qPath")]
		public string Path
		{
			get { return Get<string>("qPath"); }
			set { Set("qPath", value); }
		}


		[JsonProperty("qToggleMode")]
		public bool ToggleMode
		{
			get { return Get<bool>("qToggleMode"); }
			set { Set("qToggleMode", value); }
		}


		[JsonProperty("qSoftLock")]
		public bool SoftLock
		{
			get { return Get<bool>("qSoftLock"); }
			set { Set("qSoftLock", value); }
		}


		[JsonProperty("qValues")]
		public IEnumerable<int> Values
		{
			get { return Get<IEnumerable<int>>("qValues"); }
			set { Set("qValues", value); }
		}
	}
}
