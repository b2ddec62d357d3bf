/*
 * Carries a scatter plot's settings as typed properties backed by the base object's keyed store,
 * using each JSON name as the key. A getter returns the local entry when ExtendsId is null, empty
 * or whitespace. Otherwise it reads the same property from ExtendsObject.Properties as
 * ScatterplotProperties, where the check repeats, so a chain of extensions resolves at the first
 * object with a blank ExtendsId. Setters write only locally. The constructor seeds every key,
 * including compressionResolution at 5 and navigation at false.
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
	[PropertiesFor("SelneTro.Client.Visualizations.ScatterplotLayout")]
	public interface IScatterplotProperties : IVisualizationBaseProperties
	{
		/// <summary>
		/// Hypercube definition
		/// </summary>
		[JsonPropertyAttribute("qHyperCubeDef")]
		VisualizationHyperCubeDef HyperCubeDef { get; set; }

		[JsonPropertyAttribute("refLine")]
		SelneTro.Client.Visualizations.Components.ScatterplotReferenceLines RefLine { get; set; }

		[JsonPropertyAttribute("dataPoint")]
		SelneTro.Client.Visualizations.Components.ScatterplotDataPoint DataPoint { get; set; }

		[JsonPropertyAttribute("labels")]
		SelneTro.Client.Visualizations.Components.ScatterplotLabels Labels { get; set; }

		/// <summary>
		/// Grid lines definition
		/// </summary>
		[JsonPropertyAttribute("gridLine")]
		SelneTro.Client.Visualizations.Components.GridLines GridLine { get; set; }

		/// <summary>
		/// Resolution option for compression
		/// 
		/// Default: Integer value of 5.
		/// 
		/// Level of compression for data points.
		/// if given a value of x, a matrix of x*x will be calculated, and data points that land in the same bin will be filtered out.
		/// </summary>
		[JsonPropertyAttribute("compressionResolution")]
		int CompressionResolution { get; set; }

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

		/// <summary>
		/// x axis definition
		/// </summary>
		[JsonPropertyAttribute("xAxis")]
		SelneTro.Client.Visualizations.Components.ScatterplotXAxis XAxis { get; set; }

		/// <summary>
		/// y axis definition
		/// </summary>
		[JsonPropertyAttribute("yAxis")]
		SelneTro.Client.Visualizations.Components.ScatterplotYAxis YAxis { get; set; }

		/// <summary>
		/// The JSON name "navigation" matches the store key used by the class, so the interface and
		/// implementation must change together.
		/// </summary>
		[JsonPropertyAttribute("navigation")]
		bool Navigation { get; set; }
	}
	/// <summary>
	/// Base object for Visualization Extension
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.ScatterplotLayout")]
	public class ScatterplotProperties : VisualizationBaseProperties, IScatterplotProperties
	{

		/// <summary>
		/// Hypercube definition
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qHyperCubeDef")]
		public VisualizationHyperCubeDef HyperCubeDef
		{
			get
			{
				// Null, empty and whitespace-only ExtendsId values all count as "not extending",
				// and the stored hypercube is returned.
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<VisualizationHyperCubeDef>("qHyperCubeDef");
				}

				// Otherwise the read goes to the extended object's ScatterplotProperties. If that
				// object also extends another, its getter forwards again.
				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.ScatterplotProperties>().HyperCubeDef;
			}

			set
			{
				this.Set<VisualizationHyperCubeDef>("qHyperCubeDef", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("refLine")]
		public SelneTro.Client.Visualizations.Components.ScatterplotReferenceLines RefLine
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.ScatterplotReferenceLines>("refLine");
				}

				// Scatter plots use ScatterplotReferenceLines here, not the
				// ReferenceLinesContainer of the line chart, although the JSON key "refLine" is
				// the same.
				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.ScatterplotProperties>().RefLine;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.ScatterplotReferenceLines>("refLine", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("dataPoint")]
		public SelneTro.Client.Visualizations.Components.ScatterplotDataPoint DataPoint
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.ScatterplotDataPoint>("dataPoint");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.ScatterplotProperties>().DataPoint;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.ScatterplotDataPoint>("dataPoint", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("labels")]
		public SelneTro.Client.Visualizations.Components.ScatterplotLabels Labels
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.ScatterplotLabels>("labels");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.ScatterplotProperties>().Labels;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.ScatterplotLabels>("labels", value);
			}
		}

		/// <summary>
		/// Grid lines definition
		/// </summary>
		[Newtonsoft.Json.JsonProperty("gridLine")]
		public SelneTro.Client.Visualizations.Components.GridLines GridLine
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.GridLines>("gridLine");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.ScatterplotProperties>().GridLine;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.GridLines>("gridLine", value);
			}
		}

		/// <summary>
		/// Resolution option for compression
		/// 
		/// Default: Integer value of 5.
		/// 
		/// Level of compression for data points.
		/// if given a value of x, a matrix of x*x will be calculated, and data points that land in the same bin will be filtered out.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("compressionResolution")]
		public int CompressionResolution
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					// Returns the locally stored resolution, which is 5 unless changed after
					// construction.
					return this.Get<int>("compressionResolution");
				}

				// An extending scatter plot reports the extended object's resolution, even if a
				// different value was assigned to this object.
				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.ScatterplotProperties>().CompressionResolution;
			}

			set
			{
				// Any int is stored as given. No check for zero or negative values runs here.
				this.Set<int>("compressionResolution", value);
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

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.ScatterplotProperties>().Color;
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

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.ScatterplotProperties>().Legend;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.Legend>("legend", value);
			}
		}

		/// <summary>
		/// x axis definition
		/// </summary>
		[Newtonsoft.Json.JsonProperty("xAxis")]
		public SelneTro.Client.Visualizations.Components.ScatterplotXAxis XAxis
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.ScatterplotXAxis>("xAxis");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.ScatterplotProperties>().XAxis;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.ScatterplotXAxis>("xAxis", value);
			}
		}

		/// <summary>
		/// y axis definition
		/// </summary>
		[Newtonsoft.Json.JsonProperty("yAxis")]
		public SelneTro.Client.Visualizations.Components.ScatterplotYAxis YAxis
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.ScatterplotYAxis>("yAxis");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.ScatterplotProperties>().YAxis;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.ScatterplotYAxis>("yAxis", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("navigation")]
		public bool Navigation
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<bool>("navigation");
				}

				// Delegation for a bool works like the other properties. The result is the
				// extended object's navigation flag, not the local one.
				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.ScatterplotProperties>().Navigation;
			}

			set
			{
				this.Set<bool>("navigation", value);
			}
		}


		/// <summary>
		/// Gives every key a value so that getters on a non-extending plot find an entry. Each
		/// nested settings object is a new instance for this plot.
		/// </summary>
		public ScatterplotProperties()
		{
			// The hypercube default is the general VisualizationHyperCubeDef, the same type used
			// by the line and pie charts.
			this.Set<VisualizationHyperCubeDef>("qHyperCubeDef", new VisualizationHyperCubeDef());
			this.Set<SelneTro.Client.Visualizations.Components.ScatterplotReferenceLines>("refLine", new SelneTro.Client.Visualizations.Components.ScatterplotReferenceLines());
			this.Set<SelneTro.Client.Visualizations.Components.ScatterplotDataPoint>("dataPoint", new SelneTro.Client.Visualizations.Components.ScatterplotDataPoint());
			this.Set<SelneTro.Client.Visualizations.Components.ScatterplotLabels>("labels", new SelneTro.Client.Visualizations.Components.ScatterplotLabels());
			this.Set<SelneTro.Client.Visualizations.Components.GridLines>("gridLine", new SelneTro.Client.Visualizations.Components.GridLines());
			// The integer 5 here matches the default stated in the CompressionResolution
			// documentation above.
			this.Set<int>("compressionResolution", 5);
			this.Set<SelneTro.Client.Visualizations.Components.ColorMode>("color", new SelneTro.Client.Visualizations.Components.ColorMode());
			this.Set<SelneTro.Client.Visualizations.Components.Legend>("legend", new SelneTro.Client.Visualizations.Components.Legend());
			this.Set<SelneTro.Client.Visualizations.Components.ScatterplotXAxis>("xAxis", new SelneTro.Client.Visualizations.Components.ScatterplotXAxis());
			this.Set<SelneTro.Client.Visualizations.Components.ScatterplotYAxis>("yAxis", new SelneTro.Client.Visualizations.Components.ScatterplotYAxis());
			// Navigation starts off (false).
			this.Set<bool>("navigation", false);
		}

	}
}
