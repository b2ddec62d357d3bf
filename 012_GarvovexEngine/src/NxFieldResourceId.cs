/*
 * Carries a name plus a sequence of table and resource-id pairs, serialized as qName and
 * qResourceIds, in ordinary backing fields rather than a keyed store.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxFieldResourceId : INxFieldResourceId
    { 
        private string _name;
        /// <summary>
        /// No default is assigned, so this stays null until a setter or deserialization supplies a
        /// sequence.
        /// </summary>
        private IEnumerable<NxFieldTableResourceId> _resourceIds;
        [JsonProperty("qName")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        [JsonProperty("qResourceIds")]
        public IEnumerable<NxFieldTableResourceId> ResourceIds
        {
            get { return _resourceIds; }
            set { _resourceIds = value; }
        }
    }
}
