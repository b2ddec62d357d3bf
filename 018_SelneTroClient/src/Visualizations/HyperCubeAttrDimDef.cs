namespace SelneTro.Client.Visualizations
{
	using Newtonsoft.Json;
	using Garvovex.Engine;
	using Garvovex.Engine.Extensions;

	/// <summary>
	/// The structure of <see cref="IHyperCubeAttrDimDef"/>, read and written by its JSON names.
	/// </summary>
	public class HyperCubeAttrDimDef : NxAttrDimDef, IHyperCubeAttrDimDef
	{
		[JsonProperty("id")]
		public AttrId Id
		{
			get { return Get<AttrId>("id"); }
			set { Set("id", value); }
		}
	}
}
