namespace Garvovex.Engine
{
	/// <summary>
	/// Engine structure; its members are read and written by their engine names.
	/// </summary>
	[ValueClass]
	public class NxDataPage : AbstractStructure
	{
		[Newtonsoft.Json.JsonProperty("qMatrix")]
		public System.Collections.Generic.IEnumerable<NxCellRows> Matrix { get { return Get<System.Collections.Generic.IEnumerable<NxCellRows>>("qMatrix"); } set { Set("qMatrix", value); } }

		[Newtonsoft.Json.JsonProperty("qArea")]
		public Rect Area { get { return Get<Rect>("qArea"); } set { Set("qArea", value); } }
	}
}
