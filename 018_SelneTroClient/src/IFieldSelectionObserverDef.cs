using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Properties interface for <see cref = "SelneTro.Client.IFieldSelectionObserver" />
	/// </summary>
	[PropertiesFor("SelneTro.Client.FieldSelectionObserver")]
	public interface IFieldSelectionObserverDef :
		IAbstractStructure
	{

		/// <summary>
		/// Defines the field name.
		/// </summary>
		[JsonProperty("fieldName")]
		string FieldName
		{
			// The key must match "fieldName" on IFieldSelectionObserver so the name pairs across
			// definition and result.
			get;
			set;
		}

		/// <summary>
		/// Defines the definition of the hyper cube to be observed.
		/// </summary>
		[JsonProperty("qHyperCubeDef")]
		Garvovex.Engine.HyperCubeDef HyperCubeDef
		{
			// The engine evaluates this "qHyperCubeDef" into the "qHyperCube" on the layout side.
			get;
			set;
		}
	}
}
