/*
 * Holds a sequence of container entries under the "qItems" key, read and written through the
 * inherited Get and Set rather than a backing field.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Engine
{
    [JsonObject]
	[ValueClass, LayoutFor("Garvovex.Engine.AppObjectListDef")]
	public class AppObjectList : AbstractStructure, IAppObjectList
	{
		[JsonProperty("qItems")]
		public IEnumerable<NxContainerEntry> Items
		{
			get => Get<IEnumerable<NxContainerEntry>>("qItems");
            set => Set("qItems", value);
        }

		public AppObjectList()
		{
			// Seeds an empty sequence so a new instance already holds a qItems value before
			// anything is assigned.
			Set("qItems", Enumerable.Empty<NxContainerEntry>());
		}
	}
}
