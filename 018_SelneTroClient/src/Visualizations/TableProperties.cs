/*
 * Exposes a table's settings (hypercube, totals, scrolling, multiline) as typed properties over
 * the base object's keyed store. Getters return the local entry when ExtendsId is null, empty or
 * whitespace. Otherwise they read the same property from ExtendsObject.Properties as
 * TableProperties. Setters write only locally. The constructor seeds all four keys with new
 * objects.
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
	[PropertiesFor("SelneTro.Client.Visualizations.TableLayout")]
	public interface ITableProperties : IVisualizationBaseProperties
	{
		/// <summary>
		/// Hypercube definition
		/// </summary>
		[JsonPropertyAttribute("qHyperCubeDef")]
		TableHyperCubeDef HyperCubeDef { get; set; }

		/// <summary>
		/// The JSON name "totals" is also the class's store key, so both must stay in step.
		/// </summary>
		[JsonPropertyAttribute("totals")]
		SelneTro.Client.Visualizations.Components.TableTotals Totals { get; set; }

		[JsonPropertyAttribute("scrolling")]
		SelneTro.Client.Visualizations.Components.TableScrolling Scrolling { get; set; }

		[JsonPropertyAttribute("multiline")]
		SelneTro.Client.Visualizations.Components.TableMultiline Multiline { get; set; }
	}
	/// <summary>
	/// Base object for Visualization Extension
	/// </summary>
	[PropertiesFor("SelneTro.Client.Visualizations.TableLayout")]
	public class TableProperties : VisualizationBaseProperties, ITableProperties
	{

		/// <summary>
		/// Hypercube definition
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qHyperCubeDef")]
		public TableHyperCubeDef HyperCubeDef
		{
			get
			{
				// A blank ExtendsId selects the local TableHyperCubeDef. Tables store this more
				// specific type, not the VisualizationHyperCubeDef used by the chart classes.
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<TableHyperCubeDef>("qHyperCubeDef");
				}

				// A non-blank ExtendsId forwards the read to the extended object's
				// TableProperties, which applies the same check, so chains of extensions are
				// followed.
				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.TableProperties>().HyperCubeDef;
			}

			set
			{
				this.Set<TableHyperCubeDef>("qHyperCubeDef", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("totals")]
		public SelneTro.Client.Visualizations.Components.TableTotals Totals
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.TableTotals>("totals");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.TableProperties>().Totals;
			}

			set
			{
				// Stored locally even while ExtendsId is set. The getter ignores this value until
				// ExtendsId is blank.
				this.Set<SelneTro.Client.Visualizations.Components.TableTotals>("totals", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("scrolling")]
		public SelneTro.Client.Visualizations.Components.TableScrolling Scrolling
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.TableScrolling>("scrolling");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.TableProperties>().Scrolling;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.TableScrolling>("scrolling", value);
			}
		}

		[Newtonsoft.Json.JsonProperty("multiline")]
		public SelneTro.Client.Visualizations.Components.TableMultiline Multiline
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.ExtendsId))
				{
					return this.Get<SelneTro.Client.Visualizations.Components.TableMultiline>("multiline");
				}

				return this.ExtendsObject.Properties.As<SelneTro.Client.Visualizations.TableProperties>().Multiline;
			}

			set
			{
				this.Set<SelneTro.Client.Visualizations.Components.TableMultiline>("multiline", value);
			}
		}


		/// <summary>
		/// Each table gets its own new hypercube, totals, scrolling and multiline objects. Getters
		/// on a non-extending table therefore find a value for every key from the start.
		/// </summary>
		public TableProperties()
		{
			this.Set<TableHyperCubeDef>("qHyperCubeDef", new TableHyperCubeDef());
			this.Set<SelneTro.Client.Visualizations.Components.TableTotals>("totals", new SelneTro.Client.Visualizations.Components.TableTotals());
			this.Set<SelneTro.Client.Visualizations.Components.TableScrolling>("scrolling", new SelneTro.Client.Visualizations.Components.TableScrolling());
			this.Set<SelneTro.Client.Visualizations.Components.TableMultiline>("multiline", new SelneTro.Client.Visualizations.Components.TableMultiline());
		}

	}
}
