/*
 * Holds the generic object layout of seven values: info, meta, the extended object id, the
 * soft-patch flag, errors, selection info and state name. Each is kept in the inherited
 * AbstractStructure store under its JSON name. The class declares no constructor of its own, so it
 * seeds no keys up front.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    [LayoutFor("Garvovex.Engine.GenericObjectProperties")]
    public class GenericObjectLayout : AbstractStructure, IGenericObjectLayout
    {
        [JsonProperty("qInfo")]
        public NxInfo Info
        {
            get
            {
                return Get<NxInfo>("qInfo");
            }
            set
            {
                Set<NxInfo>("qInfo", value);
            }
        }

        [JsonProperty("qMeta")]
        public NxMeta Meta
        {
            get
            {
                return Get<NxMeta>("qMeta");
            }
            set
            {
                Set<NxMeta>("qMeta", value);
            }
        }

        [JsonProperty("qExtendsId")]
        public string ExtendsId
        {
            get
            {
                return Get<string>("qExtendsId");
            }
            set
            {
                Set<string>("qExtendsId", value);
            }
        }

        /// <summary>
        /// HasSoftPatches is read with Get&lt;bool&gt;; what an unset key yields depends on
        /// AbstractStructure, since nothing here stores a default.
        /// </summary>
        [JsonProperty("qHasSoftPatches")]
        public bool HasSoftPatches
        {
            get
            {
                return Get<bool>("qHasSoftPatches");
            }
            set
            {
                Set<bool>("qHasSoftPatches", value);
            }
        }

        /// <summary>
        /// Error carries NxLayoutErrors here, a different type from the NxValidationError that
        /// HyperCube keeps under the same qError name.
        /// </summary>
        [JsonProperty("qError")]
        public NxLayoutErrors Error
        {
            get
            {
                return Get<NxLayoutErrors>("qError");
            }
            set
            {
                Set<NxLayoutErrors>("qError", value);
            }
        }

        [JsonProperty("qSelectionInfo")]
        public NxSelectionInfo SelectionInfo
        {
            get
            {
                return Get<NxSelectionInfo>("qSelectionInfo");
            }
            set
            {
                Set<NxSelectionInfo>("qSelectionInfo", value);
            }
        }

        [JsonProperty("qStateName")]
        public string StateName
        {
            get
            {
                return Get<string>("qStateName");
            }
            set
            {
                Set<string>("qStateName", value);
            }
        }
    }
}
