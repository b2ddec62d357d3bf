using SelneTro.JsonRpc;

using System.Linq;

namespace Garvovex.Engine
{
	#region NxCreateDerivedDefinitionResult

	/// <summary>
	/// This object defines the structure of the result object to be passed and returned by the <c>CreateDerivedDefinition</c> method.
	/// </summary>
	[ValueClass()]
	internal interface ICreateDerivedDefinitionResult
    {
		/// <summary>
		/// Describes the object.
		/// On return, qInfo.qType is specified. This may or may not be the same as the object type requested in the input argument.
		/// If the object type is the same as the object type requested in the input argument, qInfo.qId is either the name requested in the input argument, or an automatically assigned name (if the input argument name was empty or conflicted with an existing name).
		/// If the object type differs from the object type requested in the input argument, the specified name will be overridden, and qInfo.qId is an automatically assigned name.
		/// </summary>
		#region Info (NxInfo)

		/// <summary>
		/// Describes the object.
		/// On return, qInfo.qType is specified. This may or may not be the same as the object type requested in the input argument.
		/// If the object type is the same as the object type requested in the input argument, qInfo.qId is either the name requested in the input argument, or an automatically assigned name (if the input argument name was empty or conflicted with an existing name).
		/// If the object type differs from the object type requested in the input argument, the specified name will be overridden, and qInfo.qId is an automatically assigned name.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute("qInfo")]
		NxInfo Info { get; set; }

		#endregion
		/// <summary>
		/// Definition of the dimension, measure or visualization.
		/// </summary>
		#region Return (GenericDerivedDefinition)

		/// <summary>
		/// Definition of the dimension, measure or visualization.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute("qReturn")]
		GenericDerivedDefinition Return { get; set; }

		#endregion
	}
	#endregion
}
