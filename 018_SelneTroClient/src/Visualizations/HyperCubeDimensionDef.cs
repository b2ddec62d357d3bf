using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;
using SelneTro.Client.Visualizations.MapComponents;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
	/// <summary>
	/// The structure of <see cref="IHyperCubeDimensionDef"/>, read and written by its JSON names.
	/// </summary>
	public class HyperCubeDimensionDef : NxDimension, IHyperCubeDimensionDef
	{
		/// <summary>
		/// Typed as HyperCubeDimensionqDef, so qDef exposes autoSort, cId and othersLabel beyond
		/// NxInlineDimensionDef.
		/// </summary>
		[JsonProperty("qDef")]
		public HyperCubeDimensionqDef Def
		{
			get { return Get<HyperCubeDimensionqDef>("qDef"); }
			set { Set("qDef", value); }
		}

		[JsonProperty("qAttributeDimensions")]
		public IEnumerable<HyperCubeAttrDimDef> AttributeDimensions
		{
			// Get and Set use the same key literal as the attribute; a mismatch would split reads
			// from writes.
			get { return Get<IEnumerable<HyperCubeAttrDimDef>>("qAttributeDimensions"); }
			set { Set("qAttributeDimensions", value); }
		}

		[JsonProperty("qAttributeExpressions")]
		public IEnumerable<HyperCubeAttrExprDef> AttributeExpressions
		{
			get { return Get<IEnumerable<HyperCubeAttrExprDef>>("qAttributeExpressions"); }
			set { Set("qAttributeExpressions", value); }
		}
	}
}
