/*
 * Holds dimension properties whose three values, qInfo, qDim and qMetaDef, live in the inherited
 * AbstractStructure store, each getter and setter using the JSON name as its key.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    [PropertiesFor("Garvovex.Engine.GenericDimensionLayout")]
    public class GenericDimensionProperties : AbstractStructure, IGenericDimensionProperties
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

        /// <summary>
        /// Typed as NxLibraryDimensionDef, unlike the NxLibraryDimension that the paired layout
        /// exposes under the same qDim name, so the two classes do not carry the same type for this
        /// value.
        /// </summary>
        [JsonProperty("qDim")]
        public NxLibraryDimensionDef Dim
        {
            get
            {
                return Get<NxLibraryDimensionDef>("qDim");
            }
            set
            {
                Set<NxLibraryDimensionDef>("qDim", value);
            }
        }

        [JsonProperty("qMetaDef")]
        public NxMetaDef MetaDef
        {
            get
            {
                return Get<NxMetaDef>("qMetaDef");
            }
            set
            {
                Set<NxMetaDef>("qMetaDef", value);
            }
        }
    }
}
