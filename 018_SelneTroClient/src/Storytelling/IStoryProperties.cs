/*
 * Declares the obsolete property contract of a story layout object, adding meta definitions, a
 * child list definition, a numeric rank and a thumbnail URL container to the generic object
 * properties, each serialized by Newtonsoft.Json under its JsonProperty key.
 */
using Garvovex.Engine;
using System;
using Newtonsoft.Json;

namespace SelneTro.Client.Storytelling
{
	/// <summary>
	/// SelneTro.Client.Storytelling.IStoryProperties
	/// </summary>
	[System.Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
	[Garvovex.Engine.PropertiesFor("SelneTro.Client.Storytelling.StoryLayout")]
	public interface IStoryProperties : Garvovex.Engine.IGenericObjectProperties, Garvovex.Engine.IAbstractStructure 
	{
		/// <summary>
		/// (MetaAttributesDef)
		/// </summary>
		[JsonProperty("qMetaDef")]
		MetaAttributesDef MetaDef
		{
			get;
			set;
		}
	
		/// <summary>
		/// (StoryChildListDef)
		/// </summary>
		[JsonProperty("qChildListDef")]
		StoryChildListDef ChildListDef
		{
			get;
			set;
		}
	
		/// <summary>
		/// (float)
		/// </summary>
		[JsonProperty("rank")]
		float Rank
		{
			// Rank maps to the unprefixed key rank and is a float, so this interface enforces no
			// range on it.
			get;
			set;
		}
	
		/// <summary>
		/// (StaticContentUrlContainerDef)
		/// </summary>
		[JsonProperty("thumbnail")]
		StaticContentUrlContainerDef Thumbnail
		{
			get;
			set;
		}
	
	}
}
