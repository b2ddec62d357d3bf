namespace Garvovex.Engine
{
	using Newtonsoft.Json;
	using System.Collections.Generic;

	/// <summary>Provides layout structure for dimension objects.</summary>
	[JsonObject]
	[ValueClass]
	[LayoutFor("Garvovex.Engine.GenericDimensionProperties")]
	public interface IGenericDimensionLayout : IAbstractStructure
	{
		/// <summary>Common information, such as <c>id</c> and <c>type</c>.</summary>
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }

		/// <summary>Object meta data.</summary>
		[JsonProperty("qMeta")]
		NxMeta Meta { get; set; }

		/// <summary>The library dimension.</summary>
		[JsonProperty("qDim")]
		NxLibraryDimension Dim { get; set; }

		/// <summary>
		/// Field names, labels and tags.
		/// </summary>
		[JsonProperty("qDimInfos")]
		IEnumerable<GenericDimensionInfo> DimInfos { get; set; }
	}

	/// <summary>Contains the properties of a master dimension object.</summary>
	[JsonObject]
	[ValueClass]
	[PropertiesFor("Garvovex.Engine.GenericDimensionLayout")]
	public interface IGenericDimensionProperties : IAbstractStructure
	{
		/// <summary>Common information, such as <c>id</c> and <c>type</c>.</summary>
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }

		/// <summary>The library dimension.</summary>
		[JsonProperty("qDim")]
		NxLibraryDimensionDef Dim { get; set; }

		/// <summary>
		/// The master dimension's meta data.
		/// </summary>
		[JsonProperty("qMetaDef")]
		NxMetaDef MetaDef { get; set; }
	}

}
