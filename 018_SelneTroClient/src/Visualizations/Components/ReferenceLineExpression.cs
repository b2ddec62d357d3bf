namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;

    /// <summary>
    /// A class representing a reference line expression.
    /// </summary>
    public class ReferenceLineExpression : AbstractStructure, IReferenceLineExpression
    {
        /// <summary>
        /// Gets or sets the label expression.
        /// </summary>
        [JsonProperty("label")]
        public StringExpressionContainer Label
        {
            // Label is a string expression and Value a numeric one; both are containers rather
            // than plain values.
            get { return Get<StringExpressionContainer>("label"); }
            set { Set("label", value); }
        }

        /// <summary>
        /// Gets or sets the value expression.
        /// </summary>
        [JsonProperty("value")]
        public ValueExpressionContainer Value
        {
            get { return Get<ValueExpressionContainer>("value"); }
            set { Set("value", value); }
        }

        /// <summary>
        /// Gets or sets an id for the object.
        /// </summary>
        [JsonProperty("cId")]
        public string CId
        {
            get { return Get<string>("cId"); }
            set { Set("cId", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceLineExpression"/> class.
        /// </summary>
        public ReferenceLineExpression()
        {
            // A fresh expression holds the text "0" as its label and the number 0 as its value.
            Set("label", new StringExpressionContainer("0"));
            Set("value", new ValueExpressionContainer(0));
            Set("cId", "");
            // Backend doesnt guarantee the cid to be unique, so we generate it.
            Set("cId", ClientExtension.GetCid());
        }
    }
}
