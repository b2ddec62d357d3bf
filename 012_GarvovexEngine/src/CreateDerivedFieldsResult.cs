using SelneTro.JsonRpc;

using System.Linq;

namespace Garvovex.Engine
{
	#region ICreateDerivedFieldsResult
	/// <summary>
	/// This object defines the structure of the result object to be passed to the <see cref="CreateDerivedFields"/> method.
	/// </summary>
	[ValueClass()]
	internal class CreateDerivedFieldsResult : ICreateDerivedFieldsResult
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
			// Returns the stored value unchanged. It stays null when the response has no qInfo, so
			// callers must test it before reading qType or qId.
			get { return _info; }
			// Newtonsoft.Json assigns this from qInfo during deserialization. The value is stored
			// as given, with no null or type check.
			set { _info = value; }
		}

		#endregion
		/// <summary>
		/// Definition of the items.
		/// </summary>
		#region Return (GenericDerivedFields)

		private GenericDerivedFields _return;
		/// <summary>
		/// Definition of the items.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute("qReturn")]
		public GenericDerivedFields Return
		{
			// Returns the value read from qReturn. It is null when the server omitted that field.
			get { return _return; }
			// This is a plain store with no validation. Setting it never changes Info, so the two
			// can disagree if code assigns them separately.
			set { _return = value; }
		}

		#endregion
	}
	#endregion
}
