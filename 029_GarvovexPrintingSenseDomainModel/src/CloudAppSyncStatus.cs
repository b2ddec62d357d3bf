using System;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
	/// <summary>
	///     CloudAppSyncStatus domain model
	/// </summary>
	[DataContract]
	[Resource(Name = "CloudAppSyncStatus", FullName = "CloudAppSyncStatus")]
	public class CloudAppSyncStatus : AbstractRepositoryObject
	{
		/// <summary>
		/// Starts as NeverSynced with both timestamps at the SQL minimum, so an untouched status
		/// reads as never started and never finished.
		/// </summary>
		public CloudAppSyncStatus()
		{
			ID = default(Guid);
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			SyncAppStatus = SyncAppStatusEnum.NeverSynced;
			SyncLastStarted = DateTimeUtilities.SQLMinValue;
			SyncLastSuccessfulEnded = DateTimeUtilities.SQLMinValue;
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
		///     Reference to the cloud credentials used to sync app.
		/// </summary>
		[DataMember(Name = "cloudCredentials")]
		public CloudCredentials CloudCredentials { get; set; }

		/// <summary>
		///     Reference to the app the status pertains to.
		/// </summary>
		[DataMember(Name = "app")]
		public App App { get; set; }

		/// <summary>
		///     The Status of the Sync.
		/// </summary>
		[InCondensed]
		[DataMember(Name = "syncAppStatus")]
		public SyncAppStatusEnum SyncAppStatus { get; set; }

		/// <summary>
		///     The start time of the latest Sync.
		/// </summary>
		[InCondensed]
		[DataMember(Name = "syncLastStarted")]
		public DateTime SyncLastStarted { get; set; }

		/// <summary>
		///     The end time of the last successful Sync on the App.
		/// </summary>
		[InCondensed]
		[DataMember(Name = "syncLastSuccessfulEnded")]
		public DateTime SyncLastSuccessfulEnded { get; set; }

		/// <summary>
		/// Compares status and both timestamps after the base fields; CloudCredentials and App
		/// references are left out of equality.
		/// </summary>
		public override bool Equals(object obj)
		{
			CloudAppSyncStatus a = obj as CloudAppSyncStatus;
			if(a != null && Equals((AbstractRepositoryObject) a))
			{
				if(SyncAppStatus.Equals(a.SyncAppStatus))
				{
					if(SyncLastStarted.Equals(a.SyncLastStarted))
					{
						return SyncLastSuccessfulEnded.Equals(a.SyncLastSuccessfulEnded);
					}
				}
			}

			return false;
		}

		public override int GetHashCode()
		{
			// All three terms share the 397 multiplier and XOR, so the hash is order-insensitive
			// among them; it stays consistent with Equals because only compared fields are used.
			return base.GetHashCode() ^ (SyncAppStatus.GetHashCode() * 397) ^
				   (SyncLastStarted.GetHashCode() * 397) ^ (SyncLastSuccessfulEnded.GetHashCode() * 397);
		}
	}
}
