/*
 * Holds a dimension's representation settings, a type and a URL label, each stored under the key
 * named in its JSON attribute; a new instance starts as Text with an empty label.
 */
using Newtonsoft.Json;

namespace SelneTro.Client.Visualizations
{
    public class RepresentationDimension : Garvovex.Engine.AbstractStructure, IRepresentationDimension
    {

        [JsonProperty("type")]
        public RepresentationDimensionType Type { get { return Get<RepresentationDimensionType>("type"); } set { Set("type", value); } }
        [JsonProperty("urlLabel")]
        public string UrlLabel { get { return Get<string>("urlLabel"); } set { Set("urlLabel", value); } }

        public RepresentationDimension()
        {
            //initialize class specific defaults properties
            Set("type", RepresentationDimensionType.Text);
            Set("urlLabel", "");
        }
    }
}
