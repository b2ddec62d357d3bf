/*
 * Holds a single string under the JSON key "init" and, unlike the snapshot types, has no layout or
 * properties pairing attribute.
 */
namespace SelneTro.Client.Storytelling
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
	public interface ISelectionState : IAbstractStructure {
		[JsonProperty("init")]
		string Init {
			get; set;
		}

	}
	
}
