namespace SelneTro.Common.Exceptions.Support
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a conflict item for a versioning audit.
    /// </summary>
    [DataContract]
    public class ConflictItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConflictItem"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="modifiedByUserName">Name of the modified by user.</param>
        /// <param name="modifiedDate">The modified date.</param>
        public ConflictItem(Guid id, string name, string modifiedByUserName, DateTime modifiedDate)
        {
            // Values are stored exactly as given; nothing is checked or normalised. The DataMember
            // names "id", "name", "modifiedByUserName" and "modifiedDate" are the wire names.
            // Changing them breaks exchange with peers that expect these keys. The setters stay
            // public so serializers and callers can assign the fields after construction.
            this.ID = id;
            this.Name = name;
            this.ModifiedByUserName = modifiedByUserName;
            this.ModifiedDate = modifiedDate;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        [DataMember(Name = "id")]
        public Guid ID { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the name of the modified by user.
        /// </summary>
        /// <value>
        /// The name of the modified by user.
        /// </value>
        [DataMember(Name = "modifiedByUserName")]
        public string ModifiedByUserName { get; set; }

        /// <summary>
        /// Gets or sets the modified date.
        /// </summary>
        /// <value>
        /// The modified date.
        /// </value>
        [DataMember(Name = "modifiedDate")]
        public DateTime ModifiedDate { get; set; }
    }
}
