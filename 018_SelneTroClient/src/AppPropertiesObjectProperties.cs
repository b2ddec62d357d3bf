/*
 * Holds app-wide display properties: sheet title colours, a sheet logo thumbnail and position, an
 * rtl flag and a theme name. Each is kept by JSON key in the base object's value store. Every
 * getter uses the same rule. If ExtendsId is null, empty or whitespace, it reads this object's own
 * value; otherwise it returns the same property from the extended object's properties. Setters
 * always write to this instance. The constructor gives every key a default.
 */
using System;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Communication;

namespace SelneTro.Client
{
	[PropertiesFor("SelneTro.Client.AppPropertiesObjectLayout")]
    public class AppPropertiesObjectProperties : GenericObjectProperties, IAppPropertiesObjectProperties
	{
		/// <summary>
		/// Holds the value for SheetTitleBgColor
		/// </summary>
        [JsonProperty("sheetTitleBgColor")]
        public string SheetTitleBgColor
        {
            // Example: with ExtendsId "abc", this returns the extended object's SheetTitleBgColor
            // even after Set("sheetTitleBgColor", "red") on this instance. With ExtendsId "" or "
            // ", it returns "red".
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<string>("sheetTitleBgColor") : ExtendsObject.Properties.As<AppPropertiesObjectProperties>().SheetTitleBgColor; }
            set { Set("sheetTitleBgColor", value); }
        }

		/// <summary>
		/// Holds the value for SheetTitleGradientColor
		/// </summary>
        [JsonProperty("sheetTitleGradientColor")]
        public string SheetTitleGradientColor
        {
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<string>("sheetTitleGradientColor") : ExtendsObject.Properties.As<AppPropertiesObjectProperties>().SheetTitleGradientColor; }
            set { Set("sheetTitleGradientColor", value); }
        }

		/// <summary>
		/// Holds the value for SheetTitleColor
		/// </summary>
        [JsonProperty("sheetTitleColor")]
        public string SheetTitleColor
        {
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<string>("sheetTitleColor") : ExtendsObject.Properties.As<AppPropertiesObjectProperties>().SheetTitleColor; }
            set { Set("sheetTitleColor", value); }
        }

		/// <summary>
		/// Holds the value for SheetLogoThumbnail
		/// </summary>
        [JsonProperty("sheetLogoThumbnail")]
        public StaticContentUrlContainerDef SheetLogoThumbnail
        {
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<StaticContentUrlContainerDef>("sheetLogoThumbnail") : ExtendsObject.Properties.As<AppPropertiesObjectProperties>().SheetLogoThumbnail; }
            set { Set("sheetLogoThumbnail", value); }
        }

		/// <summary>
		/// Holds the value for SheetLogoPosition
		/// </summary>
        [JsonProperty("sheetLogoPosition")]
        public string SheetLogoPosition
        {
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<string>("sheetLogoPosition") : ExtendsObject.Properties.As<AppPropertiesObjectProperties>().SheetLogoPosition; }
            set { Set("sheetLogoPosition", value); }
        }

		/// <summary>
		/// Holds the value for Rtl
		/// </summary>
        [JsonProperty("rtl")]
        public Boolean Rtl
        {
            // The extended object's getter applies the same ExtendsId test, so a chain of
            // extensions is followed until an object with a blank ExtendsId answers.
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<Boolean>("rtl") : ExtendsObject.Properties.As<AppPropertiesObjectProperties>().Rtl; }
            set { Set("rtl", value); }
        }

		/// <summary>
		/// Holds the value for Theme
		/// </summary>
        [JsonProperty("theme")]
        public string Theme
        {
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<string>("theme") : ExtendsObject.Properties.As<AppPropertiesObjectProperties>().Theme; }
            set { Set("theme", value); }
        }

		public AppPropertiesObjectProperties()
		{
            // Colour and position defaults are empty strings, not null. The thumbnail gets a new
            // empty container, so two new instances do not share one container object.
            Set("sheetTitleBgColor", @"");
            Set("sheetTitleGradientColor", @"");
            Set("sheetTitleColor", @"");
            Set("sheetLogoThumbnail", new StaticContentUrlContainerDef());
            Set("sheetLogoPosition", @"");
            Set("rtl", false);
            // rtl starts as false and theme as the literal "sense".
            Set("theme", @"sense");		}
    }
}
