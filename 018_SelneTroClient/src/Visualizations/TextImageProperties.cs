/*
 * Holds the settings of a text-and-image visualization: hypercube, markdown text, background,
 * image responsiveness and image groups. Every getter first checks ExtendsId. When it is null,
 * empty or whitespace, the value comes from this object's own store. Otherwise it is read from the
 * extended object's properties, viewed as TextImageProperties. Setters always write to the local
 * store, and the constructor gives each key a default.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations {

	/// <summary>
	/// TextImageProperties class
	/// 
	/// </summary>
	[Garvovex.Engine.PropertiesForAttribute("SelneTro.Client.Visualizations.TextImageLayout")]
	public class TextImageProperties : VisualizationBaseProperties, ITextImageProperties {

		/// <summary>
		/// Defines the extension properties of the hypercube underlying the visualization.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("qHyperCubeDef")]
		public VisualizationHyperCubeDef HyperCubeDef {
			// If the extended object's properties also carry a non-blank ExtendsId, the same
			// getter delegates again, so the value comes from the first object in the chain whose
			// ExtendsId is blank.
			get {
				if (String.IsNullOrWhiteSpace(ExtendsId)) {
					return Get<VisualizationHyperCubeDef>("qHyperCubeDef");
				} else 
					return ExtendsObject.Properties.As<TextImageProperties>().HyperCubeDef;
			}
			// The setter ignores ExtendsId. A value assigned on an extending object is stored, but
			// the getter does not return it until ExtendsId becomes blank.
			set { Set<VisualizationHyperCubeDef>("qHyperCubeDef", value); }
		}

		/// <summary>
		/// Markdown text containing images or symbols
		/// </summary>
		[Newtonsoft.Json.JsonProperty("markdown")]
		public string Markdown {
			get {
				if (String.IsNullOrWhiteSpace(ExtendsId)) {
					return Get<string>("markdown");
				} else 
					return ExtendsObject.Properties.As<TextImageProperties>().Markdown;
			}
			set { Set<string>("markdown", value); }
		}

		/// <summary>
		/// Background definition for the text image visualization
		/// </summary>
		[Newtonsoft.Json.JsonProperty("background")]
		public SelneTro.Client.Visualizations.Components.TextImageBackgroundDef Background {
			get {
				if (String.IsNullOrWhiteSpace(ExtendsId)) {
					return Get<SelneTro.Client.Visualizations.Components.TextImageBackgroundDef>("background");
				} else 
					return ExtendsObject.Properties.As<TextImageProperties>().Background;
			}
			set { Set<SelneTro.Client.Visualizations.Components.TextImageBackgroundDef>("background", value); }
		}

		/// <summary>
		/// Setting to define how images should respond to changes in visualization size
		/// </summary>
		[Newtonsoft.Json.JsonProperty("responsive")]
		public TextImagePropertiesResponsive Responsive {
			get {
				if (String.IsNullOrWhiteSpace(ExtendsId)) {
					// Example: with ExtendsId set to a single space, IsNullOrWhiteSpace is true,
					// so Responsive returns the local value, which is All from the constructor
					// unless it was changed.
					return Get<TextImagePropertiesResponsive>("responsive");
				} else 
					return ExtendsObject.Properties.As<TextImageProperties>().Responsive;
			}
			set { Set<TextImagePropertiesResponsive>("responsive", value); }
		}

		/// <summary>
		/// Definition of each image group
		/// </summary>
		[Newtonsoft.Json.JsonProperty("images")]
		public System.Collections.Generic.IEnumerable<SelneTro.Client.Visualizations.Components.TextImageContentDef> Images {
			get {
				if (String.IsNullOrWhiteSpace(ExtendsId)) {
					return Get<System.Collections.Generic.IEnumerable<SelneTro.Client.Visualizations.Components.TextImageContentDef>>("images");
				} else 
					return ExtendsObject.Properties.As<TextImageProperties>().Images;
			}
			set { Set<System.Collections.Generic.IEnumerable<SelneTro.Client.Visualizations.Components.TextImageContentDef>>("images", value); }
		}

        /// <summary>
        /// The defaults are a new VisualizationHyperCubeDef, empty markdown, a new background
        /// definition, Responsive.All and no image groups. They only show through the getters while
        /// ExtendsId is blank.
        /// </summary>
        public TextImageProperties() {
            Set<VisualizationHyperCubeDef>("qHyperCubeDef", new VisualizationHyperCubeDef());
            Set<string>("markdown", "");
            Set<SelneTro.Client.Visualizations.Components.TextImageBackgroundDef>("background", new SelneTro.Client.Visualizations.Components.TextImageBackgroundDef());
            Set<TextImagePropertiesResponsive>("responsive", TextImagePropertiesResponsive.All);
            Set<System.Collections.Generic.IEnumerable<SelneTro.Client.Visualizations.Components.TextImageContentDef>>("images", Enumerable.Empty<SelneTro.Client.Visualizations.Components.TextImageContentDef>());
        }
    }
}
