/*
 * Defines the top-level printing service record as a data contract whose members serialize under
 * the camel-case names given in each DataMember attribute. It owns a Settings object, which in
 * turn owns its own log verbosity settings, plus lists of custom properties and tags. Equality and
 * hashing rest on the base repository-object comparison alone, so two services with different
 * settings or tags can still compare equal.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;



namespace Garvovex.Printing.Sense.Domain.Model
{
    [DataContract]
    [Resource(Name = "PrintingService", FullName = "PrintingService")]
    public class PrintingService : AbstractRepositoryObject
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
		[DataMember(Name = "customProperties")]
		public List<CustomPropertyValue> CustomProperties { get; set; }
		[DataMember(Name = "settings")]
		public PrintingServiceSettings Settings { get; set; }
		[DataMember(Name = "serverNodeConfiguration")]
		public ServerNodeConfiguration ServerNodeConfiguration { get; set; }
		[DataMember(Name = "tags")]
		public List<Tag> Tags { get; set; }
		
        /// <summary>
        /// Dates start at DateTimeUtilities.SQLMinValue and the lists start empty.
        /// ServerNodeConfiguration is not set here and stays null on a new instance, so callers
        /// must check it before use.
        /// </summary>
        public PrintingService()
		{
			ID = default(Guid);
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			CustomProperties = new List<CustomPropertyValue>();
			Settings = new PrintingServiceSettings();
			Tags = new List<Tag>();
		}
		
        public override bool Equals(object obj)
			{
				var other = obj as PrintingService;
				if (other != null && Equals((AbstractRepositoryObject)other))
				{
					return true;
				}
				return false;
			}
			
		public override int GetHashCode()
			{
				unchecked
				{
					// Only the base hash is used, which matches Equals, since Equals checks no
					// field of this class.
					return base.GetHashCode();
				}
			}
    }
}
