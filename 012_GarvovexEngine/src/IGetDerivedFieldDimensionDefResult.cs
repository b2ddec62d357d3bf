using SelneTro.JsonRpc;


namespace Garvovex.Engine
{
	#region NxGetDerivedFieldDimensionDefResult

	/// <summary>
	/// This object defines the structure of the result object to be passed and returned by the <c>GetDerivedFieldDimensionDef</c> method.
	/// </summary>
	[ValueClass()]
	internal interface IGetDerivedFieldDimensionDefResult
    {
		/// <summary>
		/// Considers qInterColumnSortOrder.
		/// If referred master dimension is not found, only qTags will contain meta data.
		/// </summary>
		#region DimensionDef (NxLibraryDimensionDef)

		/// <summary>
		/// Considers qInterColumnSortOrder.
		/// If referred master dimension is not found, only qTags will contain meta data.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute("qDimensionDef")]
		NxLibraryDimensionDef DimensionDef { get; set; }

		#endregion
		/// <summary>
		/// Indicates if referred master dimension was found.
		/// </summary>
		#region Return (bool)

		/// <summary>
		/// Indicates if referred master dimension was found.
		/// </summary>
		[Newtonsoft.Json.JsonPropertyAttribute("qReturn")]
		bool Return { get; set; }

		#endregion
	}
	#endregion
}
