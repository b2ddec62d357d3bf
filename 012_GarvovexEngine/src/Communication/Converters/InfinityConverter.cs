namespace Garvovex.Engine.Communication.Converters
{
    using System;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Handles conversions to and from Infinity, NaN, and -Infinity.
    /// </summary>
    /// <seealso cref="Newtonsoft.Json.JsonConverter" />
    internal class InfinityConverter : JsonConverter
    {
        /// <summary>
        /// Writes the JSON representation of the object.
        /// </summary>
        /// <param name="writer">The <see cref="T:Newtonsoft.Json.JsonWriter" /> to write to.</param>
        /// <param name="value">The value.</param>
        /// <param name="serializer">The calling serializer.</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Only doubles get the special-value mapping. Every other value is written as a
            // string, so the cast below holds only for strings and null, the two types CanConvert
            // accepts.
            if (value is double)
            {
                // JSON has no literal for infinity or NaN, so these values travel as the strings
                // ReadJson maps back.
                if (double.IsPositiveInfinity((double)value))
                {
                    writer.WriteValue("Infinity");
                }
                else if (double.IsNaN((double)value))
                {
                    writer.WriteValue("NaN");
                }
                else if (double.IsNegativeInfinity((double)value))
                {
                    writer.WriteValue("-Infinity");
                }
                else
                {
                    // Finite doubles stay plain JSON numbers, e.g. 1.5 is written as 1.5, not
                    // "1.5".
                    writer.WriteValue((double)value);
                }
            }
            else
            {
                writer.WriteValue((string)value);
            }
        }

        /// <summary>
        /// Reads the JSON representation of the object.
        /// </summary>
        /// <param name="reader">The <see cref="T:Newtonsoft.Json.JsonReader" /> to read from.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value of object being read.</param>
        /// <param name="serializer">The calling serializer.</param>
        /// <returns>
        /// The object value.
        /// </returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The whole token is loaded first, so the reader moves past the value whichever branch
            // runs.
            JToken token = JToken.Load(reader);

            // A double target skips the text mapping below. Only string-typed targets turn
            // "Infinity", "NaN" or "-Infinity" back into doubles.
            if (objectType == typeof(double))
            {
                return token.Value<double>();
            }

            // For a null token this is null and falls through to the default case.
            string val = token.Value<string>();
            // Matching is exact and case-sensitive, so "infinity" or "+Infinity" come back
            // unchanged as strings.
            switch (val)
            {
                case "Infinity":
                    return double.PositiveInfinity;
                case "NaN":
                    return double.NaN;
                case "-Infinity":
                    return double.NegativeInfinity;
                // Any other text is returned as the string it was, so a string target may receive
                // either a string or a boxed double.
                default:
                    return val;
            }
        }
        
        /// <summary>
        /// Determines whether this instance can convert the specified object type.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns>
        /// <c>true</c> if this instance can convert the specified object type; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanConvert(Type objectType)
        {
            // Only string and double members are handled. Nullable doubles, floats and decimals
            // are not matched.
            return objectType == typeof(string) || objectType == typeof(double);
        }
    }
}
