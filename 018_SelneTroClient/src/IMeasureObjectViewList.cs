using Garvovex.Engine;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SelneTro.Client
{

	/// <summary>
	/// This is the layout half of the measure list pair. Its items carry Tags as a string list,
	/// while the Def side declares Tags as a string.
	/// </summary>
	[LayoutFor("SelneTro.Client.MeasureObjectViewListDef")]
	public interface IMeasureObjectViewList :
		Garvovex.Engine.IMeasureList,
		IAbstractStructure
	{

		/// <summary>
		/// Gets or sets a list of measure list containers
		/// </summary>
		[JsonProperty("qItems")]
		IEnumerable<MeasureObjectViewListContainer> Items { get; set; }
	}
}
