/*
 * Holds the printing service's settings as a data contract nested under PrintingService, as its
 * Resource FullName path shows, and owns a PrintingServiceSettingsLogVerbosity of its own.
 * Equality adds WorkingSetSizeHiPct to the base repository-object comparison. The nested
 * LogVerbosity object is not compared.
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
    [Resource(Name = "Settings", FullName = "PrintingService.Settings")]
    public class PrintingServiceSettings : AbstractRepositoryObject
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
		[DataMember(Name = "workingSetSizeHiPct")]
		public Int32 WorkingSetSizeHiPct { get; set; }
		[DataMember(Name = "logVerbosity")]
		public PrintingServiceSettingsLogVerbosity LogVerbosity { get; set; }
		
        public PrintingServiceSettings()
		{
			ID = default(Guid);
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			// The default is 5. Nothing here limits the value to a percent range.
			WorkingSetSizeHiPct = 5;
			LogVerbosity = new PrintingServiceSettingsLogVerbosity();
		}
		
        public override bool Equals(object obj)
			{
				var other = obj as PrintingServiceSettings;
				if (other != null && Equals((AbstractRepositoryObject)other))
				{
					if (WorkingSetSizeHiPct.Equals(other.WorkingSetSizeHiPct))
					{ return true; }
				}
				return false;
			}
			
		public override int GetHashCode()
			{
				unchecked
				{
					var result = base.GetHashCode();
					// Multiplication binds before XOR, so the default of 5 XORs 5 * 397 = 1985
					// into the base hash. Unchecked lets large values wrap instead of throwing.
					result = result ^ WorkingSetSizeHiPct.GetHashCode() * 397;
					return result;
				}
			}
    }
}
