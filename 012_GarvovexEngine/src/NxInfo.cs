/*
 * Identifies an engine object by id and type, and can turn that reference into a live object
 * through the connected session.
 */
using Newtonsoft.Json;
using System;


namespace Garvovex.Engine
{
    [JsonObject, ValueClass]
    public class NxInfo : AbstractStructure, INxInfo
    {
        [JsonProperty("qId")]
        public string Id { get => Get<string>("qId"); set => Set("qId", value); }

        [JsonProperty("qType")]
        public string Type { get => Get<string>("qType"); set => Set("qType", value); }

        public GenericObject AsObject()
        {
            // Shorthand for the generic overload, with GenericObject as the type.
            return AsObject<GenericObject>();
        }

        public T AsObject<T>() where T : GenericObject
        {
            // Both Session and its App must be present for the lookup by Id to run; otherwise a
            // MemberAccessException is thrown.
            if (Session != null && Session.App != null) return Session.App.GetObject<T>(Id);
            throw new MemberAccessException("NxInfo not connected to a Garvovex Sense instance");
        }
    }
}
