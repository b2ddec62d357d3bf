/*
 * Records the state of one service at a point in time as a serializable repository record. It
 * links to a ServerNodeConfiguration and names the service type, the service state and a
 * Timestamp. The constructor sets Timestamp to the same SQL minimum used for the audit dates. It
 * leaves ServerNodeConfiguration null and both enums at their zero value.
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
	[Resource(Name = "ServiceStatus", FullName = "ServiceStatus")]
	public class ServiceStatus : AbstractRepositoryObject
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

		[DataMember(Name = "serverNodeConfiguration")]
		public ServerNodeConfiguration ServerNodeConfiguration { get; set; }

		[DataMember(Name = "serviceType")]
		public ServiceTypeEnum ServiceType { get; set; }

		[DataMember(Name = "serviceState")]
		public ServiceStateEnum ServiceState { get; set; }

		[DataMember(Name = "timestamp")]
		public DateTime Timestamp { get; set; }

		public ServiceStatus()
		{
			ID = new Guid();
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = string.Empty;
			Timestamp = DateTimeUtilities.SQLMinValue;
		}

		/// <summary>
		/// ServerNodeConfiguration is not compared, so statuses from different nodes with the same
		/// base state, type, state and Timestamp are equal. DateTime.Equals compares ticks only, so
		/// two timestamps with the same ticks but a different Kind still match.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as ServiceStatus;
			return other != null &&
				base.Equals(other) &&
				ServiceType.Equals(other.ServiceType) &&
				ServiceState.Equals(other.ServiceState) &&
				Timestamp.Equals(other.Timestamp);
		}

		public override int GetHashCode()
		{
			unchecked {
				int result = base.GetHashCode();
				result = result ^ (ServiceType.GetHashCode() * 397);
				result = result ^ (ServiceState.GetHashCode() * 397);
				// Timestamp's hash is also derived from its ticks, which keeps it consistent with
				// the Timestamp check in Equals.
				result = result ^ (Timestamp.GetHashCode() * 397);
				return result;
			}
		}
	}
}
