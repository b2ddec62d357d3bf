using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations
{
	/// <summary>
	/// The structure of <see cref="IFilterpaneListboxObjectViewListDef"/>, read and written by its JSON names.
	/// </summary>
	public class FilterpaneListboxObjectViewListDef : ChildListDef, IFilterpaneListboxObjectViewListDef
	{
		[JsonProperty("qData")]
		public FilterpaneListboxObjectViewDef Data
		{
			get { return Get<FilterpaneListboxObjectViewDef>("qData"); }
			set { Set("qData", value); }
		}
	}
}
