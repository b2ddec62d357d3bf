namespace Garvovex.Engine
{
	/// <summary>
	/// Engine structure; its members are read and written by their engine names.
	/// </summary>
	[ValueClass]
	public class NxCell : AbstractStructure
	{
		[Newtonsoft.Json.JsonProperty("qText")]
		public string Text { get { return Get<string>("qText"); } set { Set("qText", value); } }

		/// <summary>
		/// NaN when the cell holds no number.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qNum")]
		public double Num { get { return Get("qNum", double.NaN); } set { Set("qNum", value); } }

		[Newtonsoft.Json.JsonProperty("qElemNumber")]
		public int ElemNumber { get { return Get<int>("qElemNumber"); } set { Set("qElemNumber", value); } }
	}
}
