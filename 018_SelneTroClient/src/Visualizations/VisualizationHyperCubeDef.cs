using Newtonsoft.Json;
using SelneTro.JsonRpc;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;
using System.Collections.Generic;

namespace SelneTro.Client.Visualizations
{
	/// <summary>
	/// The structure of <see cref="IVisualizationHyperCubeDef"/>, read and written by its JSON names.
	/// </summary>
	public class VisualizationHyperCubeDef : HyperCubeDef, IVisualizationHyperCubeDef
	{
		/// <summary>
		/// Unlike the properties classes, no read here looks at an extended object; every key comes
		/// from this structure.
		/// </summary>
		[JsonProperty("qDimensions")]
		public IEnumerable<HyperCubeDimensionDef> Dimensions
		{
			get { return Get<IEnumerable<HyperCubeDimensionDef>>("qDimensions"); }
			set { Set("qDimensions", value); }
		}

		/// <summary>
		/// Typing these as HyperCubeMeasureDef makes each measure's qDef read as
		/// HyperCubeMeasureqDef.
		/// </summary>
		[JsonProperty("qMeasures")]
		public IEnumerable<HyperCubeMeasureDef> Measures
		{
			get { return Get<IEnumerable<HyperCubeMeasureDef>>("qMeasures"); }
			set { Set("qMeasures", value); }
		}

		[JsonProperty("qLayoutExclude")]
		public AbstractStructure LayoutExclude
		{
			get { return Get<AbstractStructure>("qLayoutExclude"); }
			set { Set("qLayoutExclude", value); }
		}

		[JsonProperty("customErrorMessage")]
		public CustomErrorMessage CustomErrorMessage
		{
			get { return Get<CustomErrorMessage>("customErrorMessage"); }
			set { Set("customErrorMessage", value); }
		}
	}
}
