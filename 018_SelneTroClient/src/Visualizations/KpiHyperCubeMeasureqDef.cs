/*
 * Exposes a hyper cube measure's KPI settings (conditional colouring and measure axis) as typed
 * properties. Each property reads and writes an entry in the base object's keyed store, under the
 * same name as its JSON property. The constructor puts a fresh component object under each key, so
 * a new measure never starts with these entries empty.
 */
namespace SelneTro.Client.Visualizations
{
	using System.CodeDom.Compiler;
	using Newtonsoft.Json;
	using Garvovex.Engine;
	using SelneTro.Client;
	using SelneTro.Client.Visualizations;
	using SelneTro.JsonRpc;

	/// <summary>
	/// A measure in a hyper cube.
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.KpiHyperCubeMeasureq")]
	public interface IKpiHyperCubeMeasureqDef : IHyperCubeMeasureqDef
	{
		/// <summary>
		///  Conditional color setting.
		/// </summary>
		[JsonPropertyAttribute("conditionalColoring")]
		SelneTro.Client.Visualizations.Components.KpiConditionalColoring ConditionalColoring { get; set; }

		/// <summary>
		///  KPI measure settings.
		/// </summary>
		[JsonPropertyAttribute("measureAxis")]
		SelneTro.Client.Visualizations.Components.KpiRangeLimits MeasureAxis { get; set; }
	}
	/// <summary>
	/// A measure in a hyper cube.
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.KpiHyperCubeMeasureq")]
	public class KpiHyperCubeMeasureqDef : HyperCubeMeasureqDef, IKpiHyperCubeMeasureqDef
	{

		/// <summary>
		///  Conditional color setting.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("conditionalColoring")]
		public SelneTro.Client.Visualizations.Components.KpiConditionalColoring ConditionalColoring
		{
			get
			{
				// The value comes straight from this object's store under "conditionalColoring".
				// Unlike the visualization property classes, it has no ExtendsId check and never
				// reads another object.
				return this.Get<SelneTro.Client.Visualizations.Components.KpiConditionalColoring>("conditionalColoring");
			}

			set
			{
				// Replaces the stored entry. A null value passed here is handed to Set as is,
				// because no guard runs first.
				this.Set<SelneTro.Client.Visualizations.Components.KpiConditionalColoring>("conditionalColoring", value);
			}
		}

		/// <summary>
		///  KPI measure settings.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("measureAxis")]
		public SelneTro.Client.Visualizations.Components.KpiRangeLimits MeasureAxis
		{
			get
			{
				return this.Get<SelneTro.Client.Visualizations.Components.KpiRangeLimits>("measureAxis");
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.KpiRangeLimits>("measureAxis", value);
			}
		}


		/// <summary>
		/// Seeds both keys with new component instances. Each measure therefore gets its own
		/// objects, and a change made through one measure's ConditionalColoring or MeasureAxis does
		/// not show up in another measure built here.
		/// </summary>
		public KpiHyperCubeMeasureqDef()
		{
			this.Set<SelneTro.Client.Visualizations.Components.KpiConditionalColoring>("conditionalColoring", new SelneTro.Client.Visualizations.Components.KpiConditionalColoring());
			this.Set<SelneTro.Client.Visualizations.Components.KpiRangeLimits>("measureAxis", new SelneTro.Client.Visualizations.Components.KpiRangeLimits());
		}

	}
}
