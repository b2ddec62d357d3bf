/*
 * Holds two log verbosity levels for the printing service, both typed
 * LogVerbosityAuditActivityEnum and both defaulting to Info. Equals requires the base
 * repository-object comparison and then both levels to match. It uses two nested if statements
 * with no braces of their own, so true is returned only when both checks hold.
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
    [Resource(Name = "LogVerbosity", FullName = "PrintingService.Settings.LogVerbosity")]
    public class PrintingServiceSettingsLogVerbosity : AbstractRepositoryObject
    {
        [InCondensed]
		[DataMember(Name = "id")]
		public override Guid ID { get; set; }
		[DataMember(Name = "createdDate")]
		public override DateTime CreatedDate { get; set; }
		[DataMember(Name = "modifiedDate")]
		public override DateTime ModifiedDate { get; set; }
		[DataMember(Name = "modifiedByUserName")]
		public override String ModifiedByUserName { get; set; }
		[DataMember(Name = "logVerbosityAuditActivity")]
		public LogVerbosityAuditActivityEnum LogVerbosityAuditActivity { get; set; }
		[DataMember(Name = "logVerbosityService")]
		public LogVerbosityAuditActivityEnum LogVerbosityService { get; set; }
		
        public PrintingServiceSettingsLogVerbosity()
		{
			ID = default(Guid);
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			LogVerbosityAuditActivity = LogVerbosityAuditActivityEnum.Info;
			LogVerbosityService = LogVerbosityAuditActivityEnum.Info;
		}
		
        public override bool Equals(object obj)
			{
				var other = obj as PrintingServiceSettingsLogVerbosity;
				if (other != null && Equals((AbstractRepositoryObject)other))
				{
					if (LogVerbosityAuditActivity.Equals(other.LogVerbosityAuditActivity))
					if (LogVerbosityService.Equals(other.LogVerbosityService))
					{ return true; }
				}
				return false;
			}
			
		public override int GetHashCode()
			{
				unchecked
				{
					var result = base.GetHashCode();
					// Both levels use the same multiplier, 397, so when they are equal their terms
					// XOR to zero. With both at Info, the result is just the base hash. Swapping
					// the two values also leaves the hash unchanged, which is a permitted
					// collision, since Equals would tell the two objects apart.
					result = result ^ LogVerbosityAuditActivity.GetHashCode() * 397;
					result = result ^ LogVerbosityService.GetHashCode() * 397;
					return result;
				}
			}
    }
}
