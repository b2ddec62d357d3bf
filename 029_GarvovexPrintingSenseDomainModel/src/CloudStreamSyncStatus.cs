using System;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
	/// <summary>
	///     CloudStreamSyncStatus domain model
	/// </summary>
	[DataContract]
	[Resource(Name = "CloudStreamSyncStatus", FullName = "CloudStreamSyncStatus")]
	public class CloudStreamSyncStatus : AbstractRepositoryObject
	{
		/// <summary>
		/// Mirrors the app sync status: NeverSynced and SQL minimum dates mark a stream that has
		/// not yet been processed.
		/// </summary>
		public CloudStreamSyncStatus()
		{
			ID = default(Guid);
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			SyncStreamStatus = SyncStreamStatusEnum.NeverSynced;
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
		///     Reference to the cloud credentials used to sync apps.
		/// </summary>
		[DataMember(Name = "cloudCredentials")]
		public CloudCredentials CloudCredentials { get; set; }

		/// <summary>
		///     Reference to the stream the status pertains to.
		/// </summary>
		[DataMember(Name = "stream")]
		public Stream Stream { get; set; }

		/// <summary>
		///     The Status of the Stream Sync.
		/// </summary>
		[InCondensed]
		[DataMember(Name = "syncStreamStatus")]
		public SyncStreamStatusEnum SyncStreamStatus { get; set; }

		/// <summary>
		///     The start time of the latest Stream Sync.
		/// </summary>
		[InCondensed]
		[DataMember(Name = "syncLastStarted")]
		public DateTime SyncLastStarted { get; set; }

		/// <summary>
		///     The end time of the last successful Stream Sync.
		/// </summary>
		[InCondensed]
		[DataMember(Name = "syncLastSuccessfulEnded")]
		public DateTime SyncLastSuccessfulEnded { get; set; }

		/// <summary>
		/// Only status and timestamps beyond the base fields decide equality; the Stream and
		/// CloudCredentials references are ignored.
		/// </summary>
		public override bool Equals(object obj)
		{
			CloudStreamSyncStatus a = obj as CloudStreamSyncStatus;
			if(a != null && Equals((AbstractRepositoryObject) a))
			{
				if(SyncStreamStatus.Equals(a.SyncStreamStatus))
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
			// Same shared 397 multiplier as the app status, so equal timestamp values in either
			// slot cancel the same way.
			return base.GetHashCode() ^ (SyncStreamStatus.GetHashCode() * 397) ^
				   (SyncLastStarted.GetHashCode() * 397) ^ (SyncLastSuccessfulEnded.GetHashCode() * 397);
		}
	}
}
