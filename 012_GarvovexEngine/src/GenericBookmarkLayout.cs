using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IGenericBookmarkLayout"/>.
	/// </summary>
	[JsonObject]
	[ValueClass]
	[LayoutFor("Garvovex.Engine.GenericBookmarkProperties")]
	public class GenericBookmarkLayout : AbstractStructure, IGenericBookmarkLayout
	{
		/// <summary>
		/// This layout and GenericBookmarkProperties name each other by full type name through
		/// LayoutFor and PropertiesFor. Renaming or moving either class needs both strings updated.
		/// </summary>
		[JsonProperty("qInfo")]
		public NxInfo Info { get { return Get<NxInfo>("qInfo"); } set { Set<NxInfo>("qInfo", value); } }

		[JsonProperty("qMeta")]
		public NxMeta Meta { get { return Get<NxMeta>("qMeta"); } set { Set<NxMeta>("qMeta", value); } }

		[JsonProperty("qBookmark")]
		public NxBookmark Bookmark { get { return Get<NxBookmark>("qBookmark"); } set { Set<NxBookmark>("qBookmark", value); } }

		[JsonProperty("qFieldInfos")]
		public IEnumerable<LayoutFieldInfo> FieldInfos { get { return Get<IEnumerable<LayoutFieldInfo>>("qFieldInfos"); } set { Set<IEnumerable<LayoutFieldInfo>>("qFieldInfos", value); } }
	}
}
