using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    /// <summary>
    /// Settings for one server node: its name and host, its role flags, its purpose and its
    /// failover eligibility. Equality covers the scalar fields only; CustomProperties, Tags, Roles
    /// and ServiceCluster are left out.
    /// </summary>
    [DataContract]
    [Attributes.Resource(Name = "ServerNodeConfiguration", FullName = "ServerNodeConfiguration")]
    public class ServerNodeConfiguration : Common.AbstractRepositoryObject
    {

        #region Properties

        #region Common Properties

        #region Properties with changes

        /// <summary>
        /// Gets or sets if of the object.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [DataMember(Name = "id")]
		[InCondensed]
        public override Guid ID { get; set; }
        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>
        /// The created date.
        /// </value>
        [DataMember(Name = "createdDate")]
        public override DateTime CreatedDate { get; set; }

        /// <summary>
        /// Gets or sets the modified date.
        /// </summary>
        /// <value>
        /// The modified date.
        /// </value>
        [DataMember(Name = "modifiedDate")]
        public override DateTime ModifiedDate { get; set; }

        /// <summary>
        /// Gets or sets the name of the modified by user.
        /// </summary>
        /// <value>
        /// The name of the modified by user.
        /// </value>
        [DataMember(Name = "modifiedByUserName")]
        public override string ModifiedByUserName { get; set; }
        #endregion

        /// <summary>
        /// Custom properties are serialized but never compared, so two nodes that differ only here
        /// are still equal.
        /// </summary>
        [DataMember(Name = "customProperties")]
        public List<CustomPropertyValue> CustomProperties { get; set; }

        #endregion

        /// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		[DataMember(Name = "name")]
		[InCondensed]
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the name of the host.
        /// </summary>
        /// <value>
        /// The name of the host.
        /// </value>
        [DataMember(Name = "hostName")]
		[InCondensed]
        public string HostName { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is central.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is central; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "isCentral")]
        public bool IsCentral { get; set; }
        /// <summary>
        /// Gets or sets the node purpose.
        /// </summary>
        /// <value>
        /// The node purpose.
        /// </value>
        [DataMember(Name = "nodePurpose")]
        public NodePurposeEnum NodePurpose { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [engine enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [engine enabled]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "engineEnabled")]
        public bool EngineEnabled { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [proxy enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [proxy enabled]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "proxyEnabled")]
        public bool ProxyEnabled { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [printing enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [printing enabled]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "printingEnabled")]
        public bool PrintingEnabled { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [scheduler enabled].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [scheduler enabled]; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "schedulerEnabled")]
        public bool SchedulerEnabled { get; set; }

        /// <summary>
        /// Gets or sets the tags.
        /// </summary>
        /// <value>
        /// The tags.
        /// </value>
        [DataMember(Name = "tags")]
        public List<Tag> Tags { get; set; }

        /// <summary>
        /// Gets or sets the temporary file path.
        /// </summary>
        /// <value>
        /// The temporary file path.
        /// </value>
        [DataMember(Name = "temporaryfilepath")]
		[InCondensed]
        public string Temporaryfilepath { get; set; }

        /// <summary>
        /// Gets or sets the roles.
        /// </summary>
        /// <value>
        /// The roles.
        /// </value>
        [DataMember(Name = "roles")]
        public List<ServerNodeConfigurationRole> Roles { get; set; }
        /// <summary>
        /// Gets or sets the service cluster.
        /// </summary>
        /// <value>
        /// The service cluster.
        /// </value>
        [DataMember(Name = "serviceCluster")]
        [InCondensed] 
        public ServiceCluster ServiceCluster { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is eligible to assume the failover task.
        /// </summary>
        /// <value>
        /// <c>true</c> if eligibility; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "failoverCandidate")]
        public bool FailoverCandidate { get; set; }
        #endregion


        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerNodeConfiguration"/> class.
        /// </summary>
        public ServerNodeConfiguration()
        {
            // The ID starts as Guid.Empty until one is assigned.
            this.ID = new Guid();
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = string.Empty;
            this.CustomProperties = new List<CustomPropertyValue>();
            this.Name = string.Empty;
            this.HostName = string.Empty;
            this.IsCentral = false;
            // A new node defaults to Production purpose, with every service flag off and no
            // failover eligibility. Nothing runs until a flag is set.
            this.NodePurpose = NodePurposeEnum.Production;
            this.EngineEnabled = false;
            this.ProxyEnabled = false;
            this.PrintingEnabled = false;
            this.SchedulerEnabled = false;
            this.Tags = new List<Tag>();
            this.Temporaryfilepath = string.Empty;
            // All lists start empty rather than null. ServiceCluster is left unset.
            this.Roles = new List<ServerNodeConfigurationRole>();
            this.FailoverCandidate = false;
        }


        #endregion

        #region EqualsObject Overrides


        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var other = obj as ServerNodeConfiguration;

            if (other == null) return false;

            if (base.Equals(other))
            {
                // Name, HostName and Temporaryfilepath compare ordinally and case-sensitively, and
                // null matches only null.
                if (Name != null ? !Name.Equals(other.Name) : other.Name != null) return false;
                if (HostName != null ? !HostName.Equals(other.HostName) : other.HostName != null) return false;
                // Each flag is compared on its own, so nodes that differ in any one switch, such
                // as SchedulerEnabled, are different.
                if (!this.IsCentral.Equals(other.IsCentral)) return false;
                if (!this.NodePurpose.Equals(other.NodePurpose)) return false;
                if (!this.EngineEnabled.Equals(other.EngineEnabled)) return false;
                if (!this.ProxyEnabled.Equals(other.ProxyEnabled)) return false;
                if (!this.PrintingEnabled.Equals(other.PrintingEnabled)) return false;
                if (!this.SchedulerEnabled.Equals(other.SchedulerEnabled)) return false;
                if (Temporaryfilepath != null ? !Temporaryfilepath.Equals(other.Temporaryfilepath) : other.Temporaryfilepath != null) return false;
                // FailoverCandidate is checked last, and only a match there returns true.
                if (this.FailoverCandidate.Equals(other.FailoverCandidate))
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Each bool adds either 397 or 0 to the XOR. Two flags that are both true cancel each
            // other, so hashes collide often, but equal nodes still always hash alike.
            return base.GetHashCode() ^ ((Name != null ? Name.GetHashCode() : 0) * 397) ^ ((HostName != null ? HostName.GetHashCode() : 0) * 397) ^
                (this.IsCentral.GetHashCode() * 397) ^ (this.NodePurpose.GetHashCode() * 397) ^ (this.EngineEnabled.GetHashCode() * 397) ^ (this.ProxyEnabled.GetHashCode() * 397) ^
                (this.PrintingEnabled.GetHashCode() * 397) ^ (this.SchedulerEnabled.GetHashCode() * 397) ^ ((Temporaryfilepath != null ? Temporaryfilepath.GetHashCode() : 0) * 397) ^
                (this.FailoverCandidate.GetHashCode() * 397);
        }
        #endregion
    }//Class end
}
