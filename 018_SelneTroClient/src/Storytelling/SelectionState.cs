namespace SelneTro.Client.Storytelling
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
	using System;

	/// <summary>
	/// The structure of <see cref="ISelectionState"/>, read and written by its JSON names.
	/// </summary>
	public class SelectionState : AbstractStructure, ISelectionState
	{
		[JsonProperty("init")]
		public string Init
		{
			get { return Get<string>("init"); }
			set { Set("init", value); }
		}
	}
}
