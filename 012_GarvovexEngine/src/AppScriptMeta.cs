/*
 * Carries script metadata and a lock flag, each stored through the inherited Get and Set under its
 * q-prefixed JSON name.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
	[ValueClass]
	public class AppScriptMeta : AbstractStructure, IAppScriptMeta 
	{	
		[JsonProperty("qMeta")]
		public NxMeta Meta{
			get=> Get<NxMeta>("qMeta");
            set=> Set("qMeta",value);
        }

		[JsonProperty("qIsLocked")]
		public bool IsLocked{
			get=> Get<bool>("qIsLocked");
            set=> Set("qIsLocked",value);
        }
	}
}
