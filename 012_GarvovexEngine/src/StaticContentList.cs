using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Values live in the AbstractStructure store under their JSON keys rather than in fields, so
	/// each Get and Set must use the same key string as its JsonProperty.
	/// </summary>
	[JsonObject]
	[ValueClass()]
	public class StaticContentList : AbstractStructure, IStaticContentList
	{
		#region Properties

		/// <summary>
		/// List of sheets.
		/// </summary>
		[JsonProperty("qItems")]
		public IEnumerable<StaticContentListItem> Items { get { return Get<IEnumerable<StaticContentListItem>>("qItems"); } set { Set("qItems", value); } }

		#endregion

		#region Construction

		/// <summary>
		/// Creates a new instance of StaticContentList.  All properties are initialized to their default values.
		/// </summary>
		public StaticContentList()
		{
			// Default property initialization
			Set("qItems", Enumerable.Empty<StaticContentListItem>());
		}

		#endregion
	}
}
