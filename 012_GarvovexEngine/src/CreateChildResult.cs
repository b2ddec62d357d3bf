/*
 * Holds the result of creating a child object, storing its info and returned object through
 * inherited Get and Set under their JSON keys.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public class CreateChildResult<T> : AbstractStructure, ICreateChildResult<T> where T : GenericObject
	{
		[JsonProperty("qInfo")]
		public NxInfo Info
		{
			get { return Get<NxInfo>("qInfo"); }
			set { Set("qInfo", value); }
		}
		[JsonProperty("qReturn")]
		public T Return
		{
			get { return Get<T>("qReturn"); }
			set { Set("qReturn", value); }
		}
	}
}
