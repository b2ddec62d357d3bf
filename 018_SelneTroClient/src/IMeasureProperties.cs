/*
 * Generic measure properties extended with a qMetaDef block. The attribute pairs them with the
 * client MeasureLayout type.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [PropertiesFor("SelneTro.Client.MeasureLayout")]
    public interface IMeasureProperties : IGenericMeasureProperties, IAbstractStructure
    {
        [JsonProperty("qMetaDef")]
        MetaAttributesDef MetaDef { get; set; }

    }
}
