/*
 * Describes a line chart's settings as typed properties over the base object's keyed store, with
 * the JSON name doubling as the store key. Each getter first checks ExtendsId. When it is null,
 * empty or whitespace, the getter returns the local entry. Otherwise it returns the same property
 * from ExtendsObject.Properties viewed as LinechartProperties. Setters write only the local entry.
 * The constructor seeds every key with a default, and LinechartMeasureAxis adds a logarithmic flag
 * to the shared measure axis settings.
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
	[PropertiesFor("SelneTro.Client.Visualizations.LinechartLayout")]
	public interface ILinechartProperties : IVisualizationBaseProperties
	{
		/// <summary>
		/// Hypercube definition
		/// </summary>
		[JsonPropertyAttribute("qHyperCubeDef")]
		VisualizationHyperCubeDef HyperCubeDef { get; set; }

		/// <summary>
		/// Reference lines
		/// </summary>
		[JsonPropertyAttribute("refLine")]
		SelneTro.Client.Visualizations.Components.ReferenceLinesContainer RefLine { get; set; }

		/// <summary>
		/// Line type
		/// </summary>
		[JsonPropertyAttribute("lineType")]
		LinechartPropertiesLineType LineType { get; set; }

		/// <summary>
		/// The attribute ties this member to the "stackedArea" JSON key. The class implementation
		/// uses the same string as its store key, so the two must be renamed together.
		/// </summary>
		[JsonPropertyAttribute("stackedArea")]
		bool StackedArea { get; set; }

		[JsonPropertyAttribute("separateStacking")]
		bool SeparateStacking { get; set; }

		[JsonPropertyAttribute("preferContinuousAxis")]
		bool PreferContinuousAxis { get; set; }

		[JsonPropertyAttribute("scrollStartPos")]
		float ScrollStartPos { get; set; }

		[JsonPropertyAttribute("nullMode")]
		SelneTro.Client.Visualizations.Components.NullMode NullMode { get; set; }

		[JsonPropertyAttribute("dataPoint")]
		SelneTro.Client.Visualizations.Components.LinechartDataPoint DataPoint { get; set; }

		/// <summary>
		/// Grid lines definition
		/// </summary>
		[JsonPropertyAttribute("gridLine")]
		SelneTro.Client.Visualizations.Components.GridLines GridLine { get; set; }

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
		/// Dimension Axis settings
		/// </summary>
		[JsonPropertyAttribute("dimensionAxis")]
		SelneTro.Client.Visualizations.Components.DimensionAxis DimensionAxis { get; set; }

		/// <summary>
		/// Measure Axis settings
		/// </summary>
		[JsonPropertyAttribute("measureAxis")]
		LinechartMeasureAxis MeasureAxis { get; set; }
	}
	/// <summary>
	/// Base object for Visualization Extension
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.LinechartLayout")]
	public class LinechartProperties : VisualizationBaseProperties, ILinechartProperties
	{

		/// <summary>
		/// Hypercube definition
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qHyperCubeDef")]
		public VisualizationHyperCubeDef HyperCubeDef
		{
			get
			{
				// string.IsNullOrWhiteSpace treats null, "" and "   " alike. Any of them means
				// this object does not extend another, so its own stored hypercube is the answer.
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<VisualizationHyperCubeDef>("qHyperCubeDef");
				}

				// With ExtendsId set, the getter asks the extended object's properties for the
				// same member. That object's getter runs the same check, so a chain of extensions
				// is followed until an object with a blank ExtendsId is reached.
				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.LinechartProperties>().HyperCubeDef;
			}

			set
			{
				// The value is stored locally even when ExtendsId is set. In that state the getter
				// keeps returning the extended object's hypercube, and the local value only takes
				// effect once ExtendsId is blank.
				this.Set<VisualizationHyperCubeDef>("qHyperCubeDef", value);
			}
		}

		/// <summary>
		/// Reference lines
		/// </summary>
		[Newtonsoft.Json.JsonProperty("refLine")]
		public SelneTro.Client.Visualizations.Components.ReferenceLinesContainer RefLine
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.ReferenceLinesContainer>("refLine");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.LinechartProperties>().RefLine;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.ReferenceLinesContainer>("refLine", value);
			}
		}

		/// <summary>
		/// Line type
		/// </summary>
		[Newtonsoft.Json.JsonProperty("lineType")]
		public LinechartPropertiesLineType LineType
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					// Returns the local line type, which is LinechartPropertiesLineType.Line
					// unless it was changed after construction.
					return this.Get<LinechartPropertiesLineType>("lineType");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.LinechartProperties>().LineType;
			}

			set
			{
				this.Set<LinechartPropertiesLineType>("lineType", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("stackedArea")]
		public bool StackedArea
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<bool>("stackedArea");
				}

				// Same delegation as HyperCubeDef. A bool read this way reflects the extended
				// object's flag, not whatever was last assigned here.
				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.LinechartProperties>().StackedArea;
			}

			set
			{
				this.Set<bool>("stackedArea", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("separateStacking")]
		public bool SeparateStacking
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<bool>("separateStacking");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.LinechartProperties>().SeparateStacking;
			}

			set
			{
				this.Set<bool>("separateStacking", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("preferContinuousAxis")]
		public bool PreferContinuousAxis
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<bool>("preferContinuousAxis");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.LinechartProperties>().PreferContinuousAxis;
			}

			set
			{
				this.Set<bool>("preferContinuousAxis", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("scrollStartPos")]
		public float ScrollStartPos
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					// scrollStartPos is stored as a float. The constructor starts it at 0F, and
					// the setter performs no range check on later values.
					return this.Get<float>("scrollStartPos");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.LinechartProperties>().ScrollStartPos;
			}

			set
			{
				this.Set<float>("scrollStartPos", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("nullMode")]
		public SelneTro.Client.Visualizations.Components.NullMode NullMode
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					// The constructor's default is NullMode.Gap, so a fresh, non-extending chart
					// reports Gap until it is changed.
					return this.Get<SelneTro.Client.Visualizations.Components.NullMode>("nullMode");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.LinechartProperties>().NullMode;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.NullMode>("nullMode", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("dataPoint")]
		public SelneTro.Client.Visualizations.Components.LinechartDataPoint DataPoint
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.LinechartDataPoint>("dataPoint");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.LinechartProperties>().DataPoint;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.LinechartDataPoint>("dataPoint", value);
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

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.LinechartProperties>().GridLine;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.GridLines>("gridLine", value);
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

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.LinechartProperties>().Color;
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

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.LinechartProperties>().Legend;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.Legend>("legend", value);
			}
		}

		/// <summary>
		/// Dimension Axis settings
		/// </summary>
		[Newtonsoft.Json.JsonProperty("dimensionAxis")]
		public SelneTro.Client.Visualizations.Components.DimensionAxis DimensionAxis
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.DimensionAxis>("dimensionAxis");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.LinechartProperties>().DimensionAxis;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.DimensionAxis>("dimensionAxis", value);
			}
		}

		/// <summary>
		/// Measure Axis settings
		/// </summary>
		[Newtonsoft.Json.JsonProperty("measureAxis")]
		public LinechartMeasureAxis MeasureAxis
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<LinechartMeasureAxis>("measureAxis");
				}

				// The stored value is typed as LinechartMeasureAxis rather than the base
				// MeasureAxis, so callers reach Logarithmic without a cast. An extended object's
				// axis is read through its own LinechartProperties getter.
				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.LinechartProperties>().MeasureAxis;
			}

			set
			{
				this.Set<LinechartMeasureAxis>("measureAxis", value);
			}
		}


		/// <summary>
		/// Every key a getter reads is given a value here. A fresh object with a blank ExtendsId
		/// therefore returns these defaults rather than reading an unset entry.
		/// </summary>
		public LinechartProperties()
		{
			// A new instance per key means two LinechartProperties objects never share nested
			// settings objects created by this constructor.
			this.Set<VisualizationHyperCubeDef>("qHyperCubeDef", new VisualizationHyperCubeDef());
			this.Set<SelneTro.Client.Visualizations.Components.ReferenceLinesContainer>("refLine", new SelneTro.Client.Visualizations.Components.ReferenceLinesContainer());
			this.Set<LinechartPropertiesLineType>("lineType", LinechartPropertiesLineType.Line);
			this.Set<bool>("stackedArea", false);
			// Stacking defaults are stackedArea false, separateStacking true and
			// preferContinuousAxis true.
			this.Set<bool>("separateStacking", true);
			this.Set<bool>("preferContinuousAxis", true);
			this.Set<float>("scrollStartPos", 0F);
			// Gap is the default null handling, and the data point, grid, colour, legend and axis
			// settings below each start as a new component.
			this.Set<SelneTro.Client.Visualizations.Components.NullMode>("nullMode", SelneTro.Client.Visualizations.Components.NullMode.Gap);
			this.Set<SelneTro.Client.Visualizations.Components.LinechartDataPoint>("dataPoint", new SelneTro.Client.Visualizations.Components.LinechartDataPoint());
			this.Set<SelneTro.Client.Visualizations.Components.GridLines>("gridLine", new SelneTro.Client.Visualizations.Components.GridLines());
			this.Set<SelneTro.Client.Visualizations.Components.ColorMode>("color", new SelneTro.Client.Visualizations.Components.ColorMode());
			this.Set<SelneTro.Client.Visualizations.Components.Legend>("legend", new SelneTro.Client.Visualizations.Components.Legend());
			this.Set<SelneTro.Client.Visualizations.Components.DimensionAxis>("dimensionAxis", new SelneTro.Client.Visualizations.Components.DimensionAxis());
			// The measure axis default is a LinechartMeasureAxis, whose own constructor sets
			// logarithmic to false.
			this.Set<LinechartMeasureAxis>("measureAxis", new LinechartMeasureAxis());
		}

	}

	/// <summary>
	/// Extends the shared measure axis contract with a single extra flag, serialized as
	/// "logarithmic".
	/// </summary>
	public interface ILinechartMeasureAxis : SelneTro.Client.Visualizations.Components.IMeasureAxis
	{
		[JsonPropertyAttribute("logarithmic")]
		bool Logarithmic { get; set; }
	}

	/// <summary>
	/// Inherits the base measure axis settings and adds Logarithmic, stored in the same keyed store
	/// under "logarithmic".
	/// </summary>
	public class LinechartMeasureAxis:SelneTro.Client.Visualizations.Components.MeasureAxis, ILinechartMeasureAxis
	{

		[Newtonsoft.Json.JsonProperty("logarithmic")]
		public bool Logarithmic
		{
			get
			{
				// This getter has no ExtendsId branch and reads only this axis object's store.
				return this.Get<bool>("logarithmic");
			}

			set
			{
				this.Set<bool>("logarithmic", value);
			}
		}


		/// <summary>
		/// Sets logarithmic to false so that the key holds a value from the start.
		/// </summary>
		public LinechartMeasureAxis()
		{
			this.Set<bool>("logarithmic", false);
		}

	}
}
