using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
	/// <summary>
	///     DataConnection domain model
	/// </summary>
	[DataContract]
	[Resource(Name = "DataConnection", FullName = "DataConnection")]
	public class DataConnection : AbstractRepositoryObject
	{
		/// <summary>
		/// All strings start empty and lists empty; LogOn and Architecture keep their enum
		/// defaults, the zero member of each enum.
		/// </summary>
		public DataConnection()
		{
			ID = default(Guid);
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			CustomProperties = new List<CustomPropertyValue>();
			Name = "";
			Connectionstring = "";
			Type = "";
			EngineObjectId = "";
			Username = "";
			Password = "";
			Tags = new List<Tag>();
		}

		/// <summary>
		///     Unique identifier
		/// </summary>
		[InCondensed]
		[DataMember(Name = "id")]
		public override Guid ID { get; set; }

		/// <summary>
		///     Resource creation timestamp
		/// </summary>
		[DataMember(Name = "createdDate")]
		public override DateTime CreatedDate { get; set; }

		/// <summary>
		///     Last resource modification timestamp
		/// </summary>
		[DataMember(Name = "modifiedDate")]
		public override DateTime ModifiedDate { get; set; }

		/// <summary>
		///     Name of the modifying user
		/// </summary>
		[DataMember(Name = "modifiedByUserName")]
		public override string ModifiedByUserName { get; set; }

		/// <summary>
		///     Collection of user defined custom properties
		/// </summary>
		[DataMember(Name = "customProperties")]
		public List<CustomPropertyValue> CustomProperties { get; set; }

		/// <summary>
		///     The User
		/// </summary>
		[DataMember(Name = "owner")]
		public User Owner { get; set; }

		/// <summary>
		///     The name
		/// </summary>
		[InCondensed]
		[DataMember(Name = "name")]
		public string Name { get; set; }

		/// <summary>
		///     The connectionstring
		/// </summary>
		[InCondensed]
		[DataMember(Name = "connectionstring")]
		public string Connectionstring { get; set; }

		/// <summary>
		///     Type of the Data Connection
		/// </summary>
		[InCondensed]
		[DataMember(Name = "type")]
		public string Type { get; set; }

		/// <summary>
		///     Object Id of the Data Connection
		/// </summary>
		[InCondensed]
		[DataMember(Name = "engineObjectId")]
		public string EngineObjectId { get; set; }

		/// <summary>
		///     Username for the Data Connection
		/// </summary>
		[InCondensed]
		[DataMember(Name = "username")]
		public string Username { get; set; }

		/// <summary>
		///     Password of the Data Connection
		/// </summary>
		[InCondensed]
		[DataMember(Name = "password")]
		public string Password { get; set; }

		/// <summary>
		///     User account that is used to access the Data Connection.
		/// </summary>
		[InCondensed]
		[DataMember(Name = "logOn")]
		public LogOnEnum LogOn { get; set; }

		/// <summary>
		///     The architecture of the Data Connection.
		/// </summary>
		[InCondensed]
		[DataMember(Name = "architecture")]
		public ArchitectureEnum Architecture { get; set; }

		/// <summary>
		///     The Tags that is used to enable security on Data Connections.
		/// </summary>
		[DataMember(Name = "tags")]
		public List<Tag> Tags { get; set; }

		/// <summary>
		/// The chain checks every scalar field, including Username and Password, with null-safe
		/// comparisons where null equals only null. Owner, Tags and CustomProperties are excluded.
		/// </summary>
		public override bool Equals(object obj)
		{
			DataConnection a = obj as DataConnection;
			if(a != null && Equals((AbstractRepositoryObject) a))
			{
				if(Name == null ? a.Name == null : Name.Equals(a.Name))
				{
					if(Connectionstring == null ? a.Connectionstring == null : Connectionstring.Equals(a.Connectionstring))
					{
						if(Type == null ? a.Type == null : Type.Equals(a.Type))
						{
							if(EngineObjectId == null ? a.EngineObjectId == null : EngineObjectId.Equals(a.EngineObjectId))
							{
								if(Username == null ? a.Username == null : Username.Equals(a.Username))
								{
									if(Password == null ? a.Password == null : Password.Equals(a.Password))
									{
										if(LogOn.Equals(a.LogOn))
										{
											return Architecture.Equals(a.Architecture);
										}
									}
								}
							}
						}
					}
				}
			}

			return false;
		}

		public override int GetHashCode()
		{
			// Each term is multiplied by 397 before XOR, so identical values in two different
			// string fields cancel out, for example Username and Password both "x". Every field
			// here is also checked in Equals, which keeps the two consistent.
			return base.GetHashCode() ^ (Name != null ? Name.GetHashCode() : 0) * 397 ^
				   (Connectionstring != null ? Connectionstring.GetHashCode() : 0) * 397 ^
				   (Type != null ? Type.GetHashCode() : 0) * 397 ^
				   (EngineObjectId != null ? EngineObjectId.GetHashCode() : 0) * 397 ^
				   (Username != null ? Username.GetHashCode() : 0) * 397 ^
				   (Password != null ? Password.GetHashCode() : 0) * 397 ^ LogOn.GetHashCode() * 397 ^
				   Architecture.GetHashCode() * 397;
		}
	}
}
