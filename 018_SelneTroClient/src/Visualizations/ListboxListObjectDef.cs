using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;
using SelneTro.Client.Visualizations.MapComponents;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
	/// <summary>
	/// The structure of <see cref="IListboxListObjectDef"/>, read and written by its JSON names.
	/// </summary>
	public class ListboxListObjectDef : ListObjectDef, IListboxListObjectDef
	{
		[JsonProperty("qDef")]
		public new ListboxListObjectDimensionDef Def
		{
			get { return Get<ListboxListObjectDimensionDef>("qDef"); }
			set { Set("qDef", value); }
		}
	}
}
