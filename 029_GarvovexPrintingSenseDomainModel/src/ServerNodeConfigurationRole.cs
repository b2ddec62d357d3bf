/*
 * Describes one server node configuration role as a serializable repository record. It holds a
 * single enum, Definition, next to the ID, creation, modification and user fields it overrides
 * from AbstractRepositoryObject. The constructor fills those common fields with defaults. Equals
 * and GetHashCode then add Definition on top of the base versions.
 */
using System;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
	[DataContract]
	[Resource(Name = "Role", FullName = "ServerNodeConfiguration.Role")]
	public class ServerNodeConfigurationRole : AbstractRepositoryObject
	{
		[InCondensed]
		[DataMember(Name = "id")]
		public override Guid ID { get; set; }

		[DataMember(Name = "createdDate")]
		public override DateTime CreatedDate { get; set; }

		[DataMember(Name = "modifiedDate")]
		public override DateTime ModifiedDate { get; set; }

		[DataMember(Name = "modifiedByUserName")]
		public override string ModifiedByUserName { get; set; }

		[InCondensed]
		[DataMember(Name = "definition")]
		public DefinitionEnum Definition { get; set; }

		public ServerNodeConfigurationRole()
		{
			ID = new Guid();
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = string.Empty;
		}

		/// <summary>
		/// Returns false for null or for any object that is not a ServerNodeConfigurationRole or a
		/// subclass of it. Otherwise both the base comparison and an equal Definition are needed,
		/// and the &amp;&amp; chain stops at the first failure.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as ServerNodeConfigurationRole;
			return other != null &&
			       base.Equals(other) &&
			       Definition.Equals(other.Definition);
		}

		public override int GetHashCode()
		{
			unchecked {
				int result = base.GetHashCode();
				// Definition's hash is scaled by 397 and XORed into the base hash. unchecked lets
				// the product wrap instead of throwing if the project is built with overflow
				// checking.
				result = result ^ (Definition.GetHashCode() * 397);
				return result;
			}
		}
	}
}
