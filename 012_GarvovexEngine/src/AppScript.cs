/*
 * Carries script text, its NxMeta and a lock flag, each held in AbstractStructure's keyed store
 * through Get and Set under the same key as its JSON name.
 */
using Garvovex.Engine;
using Newtonsoft.Json;
namespace Garvovex.Engine
{
	[JsonObject]
	[ValueClass]
	public class AppScript : AbstractStructure, IAppScript
	{
		[JsonProperty("qScript")] 
		public string Script
		{
			get { return Get<string>("qScript"); }
			set { Set("qScript", value); }
		}
		[JsonProperty("qMeta")] 
		public NxMeta Meta
		{
			get { return Get<NxMeta>("qMeta"); }
			set { Set("qMeta", value); }
		}
		[JsonProperty("qIsLocked")] 
		public bool IsLocked
		{
			get { return Get<bool>("qIsLocked"); }
			set { Set("qIsLocked", value); }
		}
	}
}
