/*
 * Holds a dimension layout as JSON-mapped properties. Each value lives in the inherited
 * AbstractStructure store, and every getter and setter reads or writes it with Get and Set under
 * the same string as its JSON name. The LayoutFor attribute pairs it by type name with
 * GenericDimensionProperties. The constructor seeds qDimInfos, the only collection, with an empty
 * sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    [LayoutFor("Garvovex.Engine.GenericDimensionProperties")]
    public class GenericDimensionLayout : AbstractStructure, IGenericDimensionLayout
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

        [JsonProperty("qDim")]
        public NxLibraryDimension Dim
        {
            get
            {
                return Get<NxLibraryDimension>("qDim");
            }
            set
            {
                Set<NxLibraryDimension>("qDim", value);
            }
        }

        [JsonProperty("qDimInfos")]
        public IEnumerable<GenericDimensionInfo> DimInfos
        {
            get
            {
                return Get<IEnumerable<GenericDimensionInfo>>("qDimInfos");
            }
            set
            {
                Set<IEnumerable<GenericDimensionInfo>>("qDimInfos", value);
            }
        }

        /// <summary>
        /// Storing an empty sequence here lets callers enumerate DimInfos on a new instance without
        /// a null check, as long as Get hands back what Set stored.
        /// </summary>
        public GenericDimensionLayout()
        {
            Set<IEnumerable<GenericDimensionInfo>>("qDimInfos", Enumerable.Empty<GenericDimensionInfo>());
        }
    }
}
