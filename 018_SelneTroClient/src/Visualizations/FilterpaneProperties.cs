using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations
{
	/// <summary>
	/// The structure of <see cref="IFilterpaneProperties"/>, read and written by its JSON names.
	/// </summary>
	public class FilterpaneProperties : VisualizationBaseProperties, IFilterpaneProperties
	{
		[JsonProperty("qChildListDef")]
		public FilterpaneListboxObjectViewListDef ChildListDef
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<FilterpaneListboxObjectViewListDef>("qChildListDef") : ExtendsObject.Properties.As<FilterpaneProperties>().ChildListDef; }
			set { Set("qChildListDef", value); }
		}
	}
}
