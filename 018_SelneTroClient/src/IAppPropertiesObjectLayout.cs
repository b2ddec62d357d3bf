/*
 * Declares the layout an app properties object returns. It carries sheet title colours, the sheet
 * logo, text direction and theme, and each value is bound to a JSON key that matches its
 * properties counterpart.
 */
using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Layout interface for <see cref="IAppPropertiesObject" />
	/// </summary>
	[LayoutFor("SelneTro.Client.AppPropertiesObjectProperties")]
	public interface IAppPropertiesObjectLayout :
		IGenericObjectLayout,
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
		/// The layout holds the container type, while the properties side holds its Def form.
		/// </summary>
		[JsonProperty("sheetLogoThumbnail")]
		StaticContentUrlContainer SheetLogoThumbnail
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
