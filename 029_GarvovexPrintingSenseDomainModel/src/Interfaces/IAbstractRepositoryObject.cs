/*
 * Defines the common shape of stored objects: a Guid identity, creation and modification
 * timestamps, the modifying user's name and a schema path, each given a camelCase serialized name.
 */
using System;
using System.Runtime.Serialization;

namespace Garvovex.Printing.Sense.Domain.Model.Interfaces
{
    public interface IAbstractRepositoryObject
    {

        [DataMember(Name = "id")]
        Guid ID { get; set; }

        [DataMember(Name = "createdDate")]
        DateTime CreatedDate { get; set; }

        [DataMember(Name = "modifiedDate")]
        DateTime ModifiedDate { get; set; }

        [DataMember(Name = "modifiedByUserName")]
        string ModifiedByUserName { get; set; }

        [DataMember(Name = "schemaPath")]
        string SchemaPath { get; set; }
    }
}
