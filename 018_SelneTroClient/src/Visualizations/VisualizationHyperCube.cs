/*
 * A hypercube for visualizations whose dimension and measure lists are typed as
 * HyperCubeDimensionq and HyperCubeMeasureq. The constructor seeds an error message object and
 * empty lists. It runs after the HyperCube constructor, so these Sets replace any values the base
 * stored under the same keys.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.VisualizationHyperCubeDef")]
	public class VisualizationHyperCube : HyperCube, IVisualizationHyperCube, IHyperCube, IAbstractStructure
	{
		[JsonProperty("qLayoutExclude")]
		public AbstractStructure LayoutExclude { get => Get<AbstractStructure>("qLayoutExclude"); set => Set("qLayoutExclude", value); }

		[JsonProperty("customErrorMessage")]
		public CustomErrorMessage CustomErrorMessage { get => Get<CustomErrorMessage>("customErrorMessage"); set => Set("customErrorMessage", value); }

		/// <summary>
		/// The accessor is virtual so that derived cubes can override it. The getter asks Get for
		/// this sequence type under "qDimensionInfo".
		/// </summary>
		[JsonProperty("qDimensionInfo")]
		public virtual IEnumerable<HyperCubeDimensionq> DimensionInfo { get => Get<IEnumerable<HyperCubeDimensionq>>("qDimensionInfo"); set => Set("qDimensionInfo", value); }

		[JsonProperty("qMeasureInfo")]
		public virtual IEnumerable<HyperCubeMeasureq> MeasureInfo { get => Get<IEnumerable<HyperCubeMeasureq>>("qMeasureInfo"); set => Set("qMeasureInfo", value); }

		public VisualizationHyperCube()
		{
			Set("customErrorMessage", new CustomErrorMessage());
			// The lists start empty rather than null. Enumerable.Empty returns a shared instance,
			// so new lists should be assigned, not built up in place.
			Set("qDimensionInfo", Enumerable.Empty<HyperCubeDimensionq>());
			Set("qMeasureInfo", Enumerable.Empty<HyperCubeMeasureq>());
		}
	}
}
