using System;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
	/// <summary>
	///     CloudCredentials domain model
	/// </summary>
	[DataContract]
	[Resource(Name = "CloudCredentials", FullName = "CloudCredentials")]
	public class CloudCredentials : AbstractRepositoryObject
	{
		/// <summary>
		/// SyncInterval defaults to 3600 seconds, i.e. one hour between syncs; CloudUri and ApiPath
		/// get default values so a new record can sync without being filled in.
		/// </summary>
		public CloudCredentials()
		{
			ID = default(Guid);
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			Name = "";
			AuthenticationId = "";
			CloudUri = "https://www.qlikcloud.com";
			SyncInterval = 3600;
			ApiPath = "api/v1/apps";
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
		///     Name of the cloud credentials
		/// </summary>
		[InCondensed]
		[DataMember(Name = "name")]
		public string Name { get; set; }

		/// <summary>
		/// Owner and Stream are serialized but take no part in Equals or GetHashCode.
		/// </summary>
		[DataMember(Name = "owner")]
		public User Owner { get; set; }

		[DataMember(Name = "stream")]
		public Stream Stream { get; set; }

		/// <summary>
		///     Id of the cloud client
		/// </summary>
		[DataMember(Name = "authenticationId")]
		public string AuthenticationId { get; set; }

		/// <summary>
		///     Key of the cloud client
		/// </summary>
		[DataMember(Name = "authenticationKey")]
		public string AuthenticationKey { get; set; }

		/// <summary>
		///     Uri of the cloud service
		/// </summary>
		[InCondensed]
		[DataMember(Name = "cloudUri")]
		public string CloudUri { get; set; }

		/// <summary>
		///     Intervall in seconds that defines when to perform the sync of apps from cloud.
		/// </summary>
		[DataMember(Name = "syncInterval")]
		public int SyncInterval { get; set; }

		/// <summary>
		///     The specific api call to retrieve apps
		/// </summary>
		[DataMember(Name = "apiPath")]
		public string ApiPath { get; set; }

		/// <summary>
		/// Every string is compared null-safely: null equals only null, so an empty string and null
		/// differ. The key is compared ordinally like the others.
		/// </summary>
		public override bool Equals(object obj)
		{
			CloudCredentials a = obj as CloudCredentials;
			if(a != null && Equals((AbstractRepositoryObject) a))
			{
				// AuthenticationKey is not initialized in the constructor, so it is null until
				// set, unlike the other strings.
				if(Name == null ? a.Name == null : Name.Equals(a.Name))
				{
					if(AuthenticationId == null ? a.AuthenticationId == null : AuthenticationId.Equals(a.AuthenticationId))
					{
						if(AuthenticationKey == null ? a.AuthenticationKey == null : AuthenticationKey.Equals(a.AuthenticationKey))
						{
							if(CloudUri == null ? a.CloudUri == null : CloudUri.Equals(a.CloudUri))
							{
								if(SyncInterval.Equals(a.SyncInterval))
								{
									if(ApiPath == null ? a.ApiPath == null : ApiPath.Equals(a.ApiPath))
									{
										return true;
									}
								}
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Precedence makes each term "(value) * 397" before the XOR; null strings contribute 0.
		/// Fields here match exactly those in Equals, keeping equal objects hashing equally.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode() ^ (Name != null ? Name.GetHashCode() : 0) * 397 ^
				   (AuthenticationId != null ? AuthenticationId.GetHashCode() : 0) * 397 ^
				   (AuthenticationKey != null ? AuthenticationKey.GetHashCode() : 0) * 397 ^
				   (CloudUri != null ? CloudUri.GetHashCode() : 0) * 397 ^ SyncInterval.GetHashCode() * 397 ^
				   (ApiPath != null ? ApiPath.GetHashCode() : 0) * 397;
		}
	}
}
