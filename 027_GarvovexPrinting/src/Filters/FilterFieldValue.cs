/*
 * Holds one filter value, either a string or a double, tagged with a FilterFieldValueType that
 * decides whether FilterField stores it as plain or evaluate. Serialization is opt-in, so only
 * Type, DoubleValue and StringValue are written. The JSON constructor rebuilds the value from
 * whichever of those two is present.
 */
using System;
using Newtonsoft.Json;

namespace Garvovex.Printing.Filters
{
    [JsonObject(MemberSerialization.OptIn)]
    public class FilterFieldValue
    {
        // Actually a string or a numeric (implemented as double)
        private readonly Object _value;
        private readonly FilterFieldValueType _type;
        // lazily evaluated hash code (null means not computed)
        private int? _hashCode = null;

        /// <summary>
        /// If both a string and a double are present the string wins; if neither is, the private
        /// constructor throws ArgumentNullException.
        /// </summary>
        [JsonConstructor]
        protected FilterFieldValue(string stringValue, double? doubleValue, FilterFieldValueType type) : this((object)stringValue ?? doubleValue, type)
        {

        }

        private FilterFieldValue(object value, FilterFieldValueType type)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            _value = value;
            _type = type;
        }

        public FilterFieldValue(string value, FilterFieldValueType type) : this((object)value, type)
        {
        }
        
        public FilterFieldValue(double value) : this((object)value, FilterFieldValueType.Numeric)
        {
        }

        public FilterFieldValue(FilterFieldValue otherFilterFieldValue) :
            this(otherFilterFieldValue._value, otherFilterFieldValue._type)
        {
        }

        public object Value => _value;

        [JsonProperty]
        public FilterFieldValueType Type => _type;

        /// <summary>
        /// Value and String count as plain alongside Numeric; every other type goes to the evaluate
        /// set.
        /// </summary>
        [JsonIgnore]
        public bool IsValueType => _type == FilterFieldValueType.Numeric || _type == FilterFieldValueType.Value || _type == FilterFieldValueType.String;

        [JsonIgnore]
        public bool IsEvaluateType => _type == FilterFieldValueType.Evaluate || _type == FilterFieldValueType.AdvancedSearch;

        protected bool Equals(FilterFieldValue other)
        {
            // object.Equals compares the boxed contents, so Numeric 1.0 never equals String "1",
            // and the same text under different types also differs.
            return _type == other._type && object.Equals(_value, other._value);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.GetType() == GetType() && Equals((FilterFieldValue)obj);
        }

        public override int GetHashCode()
        {
            if (_hashCode != null)
                return _hashCode.Value;

            unchecked
            {
                // unchecked lets the weighted sum wrap on overflow; caching is sound because both
                // inputs are readonly.
                var hashCode = 3 * _value.GetHashCode();
                hashCode += 5 * _type.GetHashCode();
                _hashCode = hashCode;
                return hashCode;
            }
        }

        public override string ToString()
        {
            return string.Format("{1}:{0}", Value, Type);
        }

        /// <summary>
        /// Null for a string value, which NullValueHandling.Ignore then leaves out of the JSON;
        /// StringValue does the same for doubles.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        protected double? DoubleValue => _value as double?;

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        protected string StringValue => _value as string;
    }
}
