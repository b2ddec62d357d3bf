/*
 * Boxplot property structures, where each property reads and writes a named entry through
 * AbstractStructure's Get and Set, keyed by the same string as its JSON property name.
 * Constructors seed every key with a default value or a new nested object. Boxplot holds Elements,
 * Calculations, Color, Presentation and a hypercube. Color holds two palettes, and SortSettings
 * holds SortCriteria and an expression container.
 */
using System;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
	public class Color : AbstractStructure, IColor
	{
		/// <summary>
		/// The Get/Set key and the JsonProperty name are the same string in every property here, so
		/// renaming one means changing both and the constructor's Set call.
		/// </summary>
		[JsonProperty("box")]
		public new Components.PaletteObject Box
		{
			get { return Get<Components.PaletteObject>("box"); }
			set { Set("box", value); }
		}

		[JsonProperty("point")]
		public new Components.PaletteObject Point
		{
			get { return Get<Components.PaletteObject>("point"); }
			set { Set("point", value); }
		}

		public Color() : base()
		{
            // Both palettes are created at construction, so a new Color holds box and point
            // entries before any setter runs.
            Set("box", new Components.PaletteObject());
            Set("point", new Components.PaletteObject());
		}
	}

	public class SortSettings : AbstractStructure, ISortSettings
	{
		/// <summary>
		/// Gets or sets the autoSort.
		/// </summary>
		[JsonProperty("autoSort")]
		public new Boolean AutoSort
		{
			get { return Get<Boolean>("autoSort"); }
			set { Set("autoSort", value); }
		}

		[JsonProperty("elementId")]
		public new SortElementId ElementId
		{
			get { return (SortElementId)Get<SortElementId>("elementId"); }
			set { Set("elementId", value); }
		}

		[JsonProperty("expression")]
		public new ValueExpressionContainer Expression
		{
			get { return (ValueExpressionContainer)Get<ValueExpressionContainer>("expression"); }
			set { Set("expression", value); }
		}

		[JsonProperty("sortCriteria")]
		public new SortCriteria SortCriteria
		{
			get { return Get<SortCriteria>("sortCriteria"); }
			set { Set("sortCriteria", value); }
		}

		public SortSettings()
		{
            // Defaults are auto sort on, sorting on the first whisker element, and an empty
            // expression and criteria object.
            Set("autoSort", true);
            Set("elementId", SortElementId.FirstWhisker);
            Set("expression", new ValueExpressionContainer());
            Set("sortCriteria", new SortCriteria());
		}
	}

	public class SortCriteria : AbstractStructure, ISortCriteria
	{
		[JsonProperty("sortByAscii")]
		public new float SortByAscii
		{
			get { return Get<float>("sortByAscii"); }
			set { Set("sortByAscii", value); }
		}

		[JsonProperty("sortByExpression")]
		public new float SortByExpression
		{
			get { return Get<float>("sortByExpression"); }
			set { Set("sortByExpression", value); }
		}

		[JsonProperty("sortByNumeric")]
		public new float SortByNumeric
		{
			get { return Get<float>("sortByNumeric"); }
			set { Set("sortByNumeric", value); }
		}

		public SortCriteria() : base()
		{
            // The casts store each default as a float, not an int, matching the float type the
            // getters pass to Get.
            Set("sortByAscii", (float)0);
            Set("sortByExpression", (float)0);
            Set("sortByNumeric", (float)0);
		}
	}

	
	/// <summary>
	/// LayoutFor names the BoxplotDef type by its full name as a string, so it must be edited if
	/// that type's namespace or name changes.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.BoxplotComponents.BoxplotDef")]
	public class Boxplot : AbstractStructure, IBoxplot
	{
		[JsonProperty("elements")]
		public new Elements Elements
		{
			get { return Get<Elements>("elements" ); }
			set { Set("elements", value); }
		}

		[JsonProperty("calculations")]
		public new Calculations Calculations
		{
			get { return Get<Calculations>("calculations" ); }
			set { Set("calculations", value); }
		}

		[JsonProperty("color")]
		public new Color Color
		{
			get { return Get<Color>("color"); }
			set { Set("color", value); }
		}

		[JsonProperty("presentation")]
		public new Presentation Presentation
		{
			get { return Get<Presentation>("presentation"); }
			set { Set("presentation", value); }
		}

		[JsonProperty("qHyperCube")]
		public new VisualizationHyperCube HyperCube
		{
			get { return Get<VisualizationHyperCube>("qHyperCube" ); }
			set { Set("qHyperCube", value); }
		}

		public Boxplot() : base()
		{
            // Each of the five sections is created once here, so a new Boxplot holds every key its
            // properties read.
            Set("elements", new Elements());
            Set("calculations", new Calculations());
            Set("color", new Color());
            Set("presentation", new Presentation());
            Set("qHyperCube", new VisualizationHyperCube());
		}
	}

}
