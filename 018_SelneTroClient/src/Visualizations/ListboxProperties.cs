using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;
using SelneTro.Client.Visualizations.MapComponents;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
	/// <summary>
	/// The structure of <see cref="IListboxProperties"/>, read and written by its JSON names.
	/// </summary>
	public class ListboxProperties : VisualizationBaseProperties, IListboxProperties
	{
		[JsonProperty("qListObjectDef")]
		public ListboxListObjectDef ListObjectDef
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<ListboxListObjectDef>("qListObjectDef") : ExtendsObject.Properties.As<ListboxProperties>().ListObjectDef; }
			set { Set("qListObjectDef", value); }
		}
	}
}
