/*
 * Declares the obsolete, JSON-mapped property contract for a story object view list, whose Data
 * and Type are serialized by Newtonsoft.Json under the keys qData and qType.
 */
using Garvovex.Engine;
using System;
using Newtonsoft.Json;

namespace SelneTro.Client.Storytelling
{
	/// <summary>
	/// SelneTro.Client.Storytelling.IStoryObjectViewListDef
	/// </summary>
	[System.Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
	[Garvovex.Engine.PropertiesFor("SelneTro.Client.Storytelling.StoryObjectViewList")]
	public interface IStoryObjectViewListDef : Garvovex.Engine.IAppObjectListDef, Garvovex.Engine.IAbstractStructure 
	{
		/// <summary>
		/// (StoryObjectViewDef)
		/// </summary>
		[JsonProperty("qData")]
		StoryObjectViewDef Data
		{
			// Only the JsonProperty key shapes the JSON, so renaming Data leaves the serialized
			// output unchanged.
			get;
			set;
		}
	
		/// <summary>
		/// (string)
		/// </summary>
		[JsonProperty("qType")]
		string Type
		{
			get;
			set;
		}
	
	}
}
