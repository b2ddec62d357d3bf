using SelneTro.JsonRpc;

using System.Linq;

namespace Garvovex.Engine
{
	#region ICreateDerivedDefinitionResult
	/// <summary>
	/// This object defines the structure of the result object to be passed to the <see cref="CreateDerivedDefinition"/> method.
	/// </summary>
	[ValueClass()]
	internal class CreateDerivedDefinitionResult : ICreateDerivedDefinitionResult
    {
		/// <summary>
		/// Describes the object.
		/// On return, qInfo.qType is specified. This may or may not be the same as the object type requested in the input argument.
		/// If the object type is the same as the object type requested in the input argument, qInfo.qId is either the name requested in the input argument, or an automatically assigned name (if the input argument name was empty or conflicted with an existing name).
		/// If the object type differs from the object type requested in the input argument, the specified name will be overridden, and qInfo.qId is an automatically assigned name.
		/// </summary>
		#region Info (NxInfo)

		private NxInfo _info;
		/// <summary>
		/// Describes the object.
		/// On return, qInfo.qType is specified. This may or may not be the same as the object type requested in the input argument.
		/// If the object type is the same as the object type requested in the input argument, qInfo.qId is either the name requested in the input argument, or an automatically assigned name (if the input argument name was empty or conflicted with an existing name).
		/// If the object type differs from the object type requested in the input argument, the specified name will be overridden, and qInfo.qId is an automatically assigned name.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute("qInfo")]
		public NxInfo Info
		{
			// Returns the stored value unchanged. It stays null when the server's JSON carries no
			// qInfo, so callers must check it before reading qType or qId.
			get { return _info; }
			// Newtonsoft.Json fills this through the public setter when it reads qInfo. No check
			// is made, so a null or partial NxInfo is kept as given.
			set { _info = value; }
		}

		#endregion
		/// <summary>
		/// Definition of the dimension, measure or visualization.
		/// </summary>
		#region Return (GenericDerivedDefinition)

		private GenericDerivedDefinition _return;
		/// <summary>
		/// Definition of the dimension, measure or visualization.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute("qReturn")]
		public GenericDerivedDefinition Return
		{
			// Returns whatever qReturn held. It is null if that field was absent from the
			// response.
			get { return _return; }
			// This is a plain store with no validation, so Return and Info can be set
			// independently. Nothing ties the definition to the object described by Info.
			set { _return = value; }
		}

		#endregion
	}
	#endregion
}
