using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
	/// <summary>
	/// List with variables. The type variable item is this <c>NxVariableListItem</c>.
	/// </summary>
	[JsonObject]
	[ValueClass]
	public interface INxVariableListItem : IAbstractStructure
	{
		/// <summary>
		/// Name of the variable.
		/// </summary>
		[JsonProperty(PropertyName = "qName")]
		string Name { get; set; }

		/// <summary>
		/// Description of the variable.
		/// </summary>
		[JsonProperty(PropertyName = "qDescription")]
		string Description { get; set; }

		/// <summary>
		/// Definition of the variable. Is evaluated when used. See "Variable Overview" in Garvovex Sense Desktop for help.
		/// </summary>
		[JsonProperty(PropertyName = "qDefinition")]
		string Definition { get; set; }

		/// <summary>
		/// Is this variable a configurable variable.
		/// </summary>
		[JsonProperty(PropertyName = "qIsConfig")]
		bool IsConfig { get; set; }

		/// <summary>
		/// Is this one of the variables that are reserved for garvovex.
		/// </summary>
		[JsonProperty(PropertyName = "qIsReserved")]
		bool IsReserved { get; set; }

		/// <summary>
		/// Metadata for the variable consist of the object structure and has a publish time.
		/// </summary>
		[JsonProperty(PropertyName = "qMeta")]
        NxMeta Meta { get; set; }
        
        
        /// <summary>
        /// Type (<c>Variable</c>), Garvovex id and Garvovex GUID. (IN)
        /// </summary>
        /// <remarks>
        /// <include file='XmlDocs/BasicTypes.xml' path='basictypes/member[@name="NxInfo"]/*' />
        /// </remarks>
		[JsonProperty(PropertyName = "qInfo")]
        NxInfo Info { get; set; }

		/// <summary>
		/// Extra user added data. <c>Key-value</c>-pair stored outside the engine. DEPRECATED
		/// </summary>
		[JsonProperty(PropertyName = "qData")]
        JsonObject Data { get; set; }

		/// <summary>
		/// Is this variable created from load script.
		/// </summary>
		[JsonProperty(PropertyName = "qIsScriptCreated")]
		bool IsScriptCreated { get; set; }
	}

    /// <summary>
    /// TR:
    /// List with variables. The type variable item is this <c>NxVariableListItem</c>.
    /// </summary>
    [JsonObject]
    [ValueClass]
    public interface INxVariableProperties : IAbstractStructure
    {
        /// <summary>
        /// TR:
        /// Name of the variable.
        /// </summary>
        [JsonProperty(PropertyName = "qName")]
        string Name { get; set; }

        /// <summary>
        /// TR:
        /// Number presentation format.
        /// </summary>
        [JsonProperty(PropertyName = "qNumberPresentation")]
        FieldAttributes NumberPresentation { get; set; }

        /// <summary>
        /// TR:
        /// Include value or expression in bookmarks or not.
        /// </summary>
        [JsonProperty(PropertyName = "qIncludeInBookmark")]
        bool IncludeInBookmark { get; set; }

        /// <summary>
        /// TR:
        /// Limit value input or not.
        /// </summary>
        [JsonProperty(PropertyName = "qUsePredefListedValues")]
        bool UsePredefListedValues { get; set; }

        /// <summary>
        /// TR:
        /// list of predefined values.
        /// </summary>
        [JsonProperty(PropertyName = "qPreDefinedList")]
        IEnumerable<string> PreDefinedList { get; set; }
    }
}
