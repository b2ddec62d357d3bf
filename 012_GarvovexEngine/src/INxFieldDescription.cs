using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxFieldDescription"/>.
	/// </summary>
	[ValueClass]
	public interface INxFieldDescription : IAbstractStructure
	{
		/// <summary>
		/// The Is* flags are independent bools, so a field can be hidden and system at once.
		/// </summary>
		[JsonProperty("qIsSemantic")]
		bool IsSemantic { get; set; }

		[JsonProperty("qIsHidden")]
		bool IsHidden { get; set; }

		[JsonProperty("qIsSystem")]
		bool IsSystem { get; set; }

		[JsonProperty("qAndMode")]
		bool AndMode { get; set; }

		[JsonProperty("qName")]
		string Name { get; set; }

		/// <summary>
		/// Cardinal is an int and is limited to 2,147,483,647.
		/// </summary>
		[JsonProperty("qCardinal")]
		int Cardinal { get; set; }

		[JsonProperty("qTags")]
		IEnumerable<string> Tags { get; set; }

		[JsonProperty("qIsDefinitionOnly")]
		bool IsDefinitionOnly { get; set; }

		[JsonProperty("qDerivedFieldData")]
		NxDerivedFieldDescriptionList DerivedFieldData { get; set; }

		[JsonProperty("qIsDetail")]
		bool IsDetail { get; set; }

		[JsonProperty("qIsImplicit")]
		bool IsImplicit { get; set; }

		[JsonProperty("qReadableName")]
		string ReadableName { get; set; }
	}
}
