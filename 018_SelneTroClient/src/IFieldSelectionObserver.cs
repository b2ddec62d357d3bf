using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Layout interface for <see cref = "SelneTro.Client.FieldSelectionObserver" />
	/// </summary>
	[LayoutFor("SelneTro.Client.FieldSelectionObserverDef")]
	public interface IFieldSelectionObserver :
		IAbstractStructure
	{

		/// <summary>
		/// Gets or sets the field name.
		/// </summary>
		[JsonProperty("fieldName")]
		string FieldName
		{
			// FieldName uses the same "fieldName" key as the Def, so it passes through unchanged.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the hyper cube of a status.
		/// </summary>
		[JsonProperty("qHyperCube")]
		Garvovex.Engine.HyperCube HyperCube
		{
			// This is the hypercube the engine evaluates from HyperCubeDef in
			// IFieldSelectionObserverDef.
			get;
			set;
		}
	}
}
