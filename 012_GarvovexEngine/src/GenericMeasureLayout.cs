/*
 * Holds a measure layout of three values, qInfo, qMeasure and qMeta, kept in the inherited
 * AbstractStructure store under their JSON names; LayoutFor ties it by type name to
 * GenericMeasureProperties.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    [LayoutFor("Garvovex.Engine.GenericMeasureProperties")]
    public class GenericMeasureLayout : AbstractStructure, IGenericMeasureLayout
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
        /// Uses NxLibraryMeasure here, while GenericMeasureProperties stores an NxLibraryMeasureDef
        /// under the same qMeasure name.
        /// </summary>
        [JsonProperty("qMeasure")]
        public NxLibraryMeasure Measure
        {
            get
            {
                return Get<NxLibraryMeasure>("qMeasure");
            }
            set
            {
                Set<NxLibraryMeasure>("qMeasure", value);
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
    }
}
