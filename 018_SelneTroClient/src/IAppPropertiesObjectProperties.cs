/*
 * Declares the editable properties of an app properties object. They mirror the layout's JSON keys
 * one for one, and the attribute names the layout type this interface pairs with.
 */
using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Properties interface for <see cref = "SelneTro.Client.IAppPropertiesObject" />
	/// </summary>
	[PropertiesFor("SelneTro.Client.AppPropertiesObjectLayout")]
	public interface IAppPropertiesObjectProperties :
		IGenericObjectProperties,
		IAbstractStructure
	{

		[JsonProperty("sheetTitleBgColor")]
		string SheetTitleBgColor
		{
			get;
			set;
		}

		[JsonProperty("sheetTitleGradientColor")]
		string SheetTitleGradientColor
		{
			get;
			set;
		}

		[JsonProperty("sheetTitleColor")]
		string SheetTitleColor
		{
			get;
			set;
		}

		/// <summary>
		/// Uses StaticContentUrlContainerDef rather than the layout's StaticContentUrlContainer, so
		/// the two sides do not share one logo type.
		/// </summary>
		[JsonProperty("sheetLogoThumbnail")]
		StaticContentUrlContainerDef SheetLogoThumbnail
		{
			get;
			set;
		}

		[JsonProperty("sheetLogoPosition")]
		string SheetLogoPosition
		{
			get;
			set;
		}

		[JsonProperty("rtl")]
		bool Rtl
		{
			get;
			set;
		}

		[JsonProperty("theme")]
		string Theme
		{
			get;
			set;
		}
	}

}
