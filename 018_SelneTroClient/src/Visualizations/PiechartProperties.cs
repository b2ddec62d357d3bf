/*
 * Holds a pie chart's settings (hypercube, donut, dimension title, data points, colour and legend)
 * as typed properties backed by the base object's keyed store. Getters return the local entry when
 * ExtendsId is null, empty or whitespace. Otherwise they read the same property from
 * ExtendsObject.Properties as PiechartProperties, and that object applies the same check again.
 * Setters write only the local entry, and the constructor gives every key a starting value.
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
	/// Base object for Visualization Extension
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.PiechartLayout")]
	public interface IPiechartProperties : IVisualizationBaseProperties
	{
		/// <summary>
		/// Hypercube definition
		/// </summary>
		[JsonPropertyAttribute("qHyperCubeDef")]
		VisualizationHyperCubeDef HyperCubeDef { get; set; }

		[JsonPropertyAttribute("donut")]
		SelneTro.Client.Visualizations.Components.PiechartDonut Donut { get; set; }

		[JsonPropertyAttribute("dimensionTitle")]
		bool DimensionTitle { get; set; }

		[JsonPropertyAttribute("dataPoint")]
		SelneTro.Client.Visualizations.Components.PiechartDataPoint DataPoint { get; set; }

		/// <summary>
		/// Color settings
		/// </summary>
		[JsonPropertyAttribute("color")]
		SelneTro.Client.Visualizations.Components.ColorMode Color { get; set; }

		/// <summary>
		/// Legend definition
		/// </summary>
		[JsonPropertyAttribute("legend")]
		SelneTro.Client.Visualizations.Components.Legend Legend { get; set; }
	}
	/// <summary>
	/// Base object for Visualization Extension
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.PiechartLayout")]
	public class PiechartProperties : VisualizationBaseProperties, IPiechartProperties
	{

		/// <summary>
		/// Hypercube definition
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qHyperCubeDef")]
		public VisualizationHyperCubeDef HyperCubeDef
		{
			get
			{
				// A blank ExtendsId (null, empty or only whitespace) selects this object's own
				// stored hypercube definition.
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<VisualizationHyperCubeDef>("qHyperCubeDef");
				}

				// A non-blank ExtendsId sends the read to the extended object's
				// PiechartProperties. Its getter repeats the check, so extensions are followed
				// step by step.
				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.PiechartProperties>().HyperCubeDef;
			}

			set
			{
				this.Set<VisualizationHyperCubeDef>("qHyperCubeDef", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("donut")]
		public SelneTro.Client.Visualizations.Components.PiechartDonut Donut
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.PiechartDonut>("donut");
				}

				// Donut settings follow the same rule, so an extending chart shows the donut
				// configuration of the object it extends.
				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.PiechartProperties>().Donut;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.PiechartDonut>("donut", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("dimensionTitle")]
		public bool DimensionTitle
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<bool>("dimensionTitle");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.PiechartProperties>().DimensionTitle;
			}

			set
			{
				// The flag is stored locally whatever ExtendsId holds. While ExtendsId is set,
				// reading DimensionTitle still returns the extended object's value.
				this.Set<bool>("dimensionTitle", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("dataPoint")]
		public SelneTro.Client.Visualizations.Components.PiechartDataPoint DataPoint
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.PiechartDataPoint>("dataPoint");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.PiechartProperties>().DataPoint;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.PiechartDataPoint>("dataPoint", value);
			}
		}

		/// <summary>
		/// Color settings
		/// </summary>
		[Newtonsoft.Json.JsonProperty("color")]
		public SelneTro.Client.Visualizations.Components.ColorMode Color
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.ColorMode>("color");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.PiechartProperties>().Color;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.ColorMode>("color", value);
			}
		}

		/// <summary>
		/// Legend definition
		/// </summary>
		[Newtonsoft.Json.JsonProperty("legend")]
		public SelneTro.Client.Visualizations.Components.Legend Legend
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.Legend>("legend");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.PiechartProperties>().Legend;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.Legend>("legend", value);
			}
		}


		/// <summary>
		/// Seeds each key so that a non-extending chart never reads an unset entry. The nested
		/// settings are new per object, and the only plain value is dimensionTitle.
		/// </summary>
		public PiechartProperties()
		{
			this.Set<VisualizationHyperCubeDef>("qHyperCubeDef", new VisualizationHyperCubeDef());
			this.Set<SelneTro.Client.Visualizations.Components.PiechartDonut>("donut", new SelneTro.Client.Visualizations.Components.PiechartDonut());
			// Dimension titles start switched on (true), unlike most boolean defaults in the other
			// chart property classes.
			this.Set<bool>("dimensionTitle", true);
			this.Set<SelneTro.Client.Visualizations.Components.PiechartDataPoint>("dataPoint", new SelneTro.Client.Visualizations.Components.PiechartDataPoint());
			this.Set<SelneTro.Client.Visualizations.Components.ColorMode>("color", new SelneTro.Client.Visualizations.Components.ColorMode());
			this.Set<SelneTro.Client.Visualizations.Components.Legend>("legend", new SelneTro.Client.Visualizations.Components.Legend());
		}

	}
}
