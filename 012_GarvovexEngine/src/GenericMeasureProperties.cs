/*
 * Holds measure properties, qInfo, qMeasure and qMetaDef, in the inherited AbstractStructure
 * store, each accessor passing its JSON name as the key; PropertiesFor names GenericMeasureLayout
 * as its pair.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    [PropertiesFor("Garvovex.Engine.GenericMeasureLayout")]
    public class GenericMeasureProperties : AbstractStructure, IGenericMeasureProperties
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

        [JsonProperty("qMeasure")]
        public NxLibraryMeasureDef Measure
        {
            get
            {
                return Get<NxLibraryMeasureDef>("qMeasure");
            }
            set
            {
                Set<NxLibraryMeasureDef>("qMeasure", value);
            }
        }

        /// <summary>
        /// The getter and setter must keep the same key string, or a value written through MetaDef
        /// would not be read back.
        /// </summary>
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
