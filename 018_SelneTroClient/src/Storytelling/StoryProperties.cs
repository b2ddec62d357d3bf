using Garvovex.Engine;
using System;
using Newtonsoft.Json;

namespace SelneTro.Client.Storytelling
{
	/// <summary>
	/// The structure of <see cref="IStoryProperties"/>, read and written by its JSON names.
	/// </summary>
	public class StoryProperties : GenericObjectProperties, IStoryProperties
	{
		[JsonProperty("qMetaDef")]
		public MetaAttributesDef MetaDef
		{
			// Every getter here defers to the extended object whenever ExtendsId is non-blank.
			// That object's getter does the same, so a chain is followed to the first object
			// without ExtendsId, and a chain that leads back to this object recurses without end.
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<MetaAttributesDef>("qMetaDef") : ExtendsObject.Properties.As<StoryProperties>().MetaDef; }
			// The setters always write locally, so a value set while ExtendsId is present stays
			// shadowed.
			set { Set("qMetaDef", value); }
		}

		[JsonProperty("qChildListDef")]
		public StoryChildListDef ChildListDef
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<StoryChildListDef>("qChildListDef") : ExtendsObject.Properties.As<StoryProperties>().ChildListDef; }
			set { Set("qChildListDef", value); }
		}

		[JsonProperty("rank")]
		public float Rank
		{
			// A locally set float rank is shadowed in the same way by the extended object's rank.
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<float>("rank") : ExtendsObject.Properties.As<StoryProperties>().Rank; }
			set { Set("rank", value); }
		}

		[JsonProperty("thumbnail")]
		public StaticContentUrlContainerDef Thumbnail
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<StaticContentUrlContainerDef>("thumbnail") : ExtendsObject.Properties.As<StoryProperties>().Thumbnail; }
			set { Set("thumbnail", value); }
		}
	}
}
