/*
 * Pairs an added QRS object with a blob ID. Both properties store their values through the base
 * structure's Get and Set under the same keys used for JSON.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject, ValueClass]
    public class NxQrsUploadedObject : AbstractStructure, INxQrsUploadedObject, IAbstractStructure
    {
        [JsonProperty("qQrsObject")]
        public NxQrsAddedObject QrsObject
        {
            // The qQrsObject key must match the JsonProperty name above, or the getter and setter
            // would use a different slot from the serializer.
            get { return this.Get<Garvovex.Engine.NxQrsAddedObject>(@"qQrsObject"); }
            set { this.Set<Garvovex.Engine.NxQrsAddedObject>(@"qQrsObject", value); }
        }
        [JsonProperty("qBlobID")]
        public string BlobID
        {
            get { return this.Get<string>(@"qBlobID"); }
            set { this.Set<string>(@"qBlobID", value); }
        }
    }
}
