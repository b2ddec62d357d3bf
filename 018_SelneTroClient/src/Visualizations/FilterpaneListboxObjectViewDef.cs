using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations
{
	/// <summary>
	/// The structure of <see cref="IFilterpaneListboxObjectViewDef"/>, read and written by its JSON names.
	/// </summary>
	public class FilterpaneListboxObjectViewDef : JsonObject, IFilterpaneListboxObjectViewDef
	{
		[JsonProperty("info")]
		public string Info
		{
			get { return Get<string>("info"); }
			set { Set("info", value); }
		}
	}
}
