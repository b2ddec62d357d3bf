/*
 * Models one report filter field: a name, a connection id, override and void flags, and values
 * that are split by FilterFieldValue.IsValueType into a plain set and an evaluate set. Instances
 * change only through their cached results; AddValues returns a new field instead of changing this
 * one. Equality and the hash code cover every part, so the hash sets in Filter treat two fields
 * with the same name and connection but different values as distinct. HasSameNameAndConnection
 * compares only the name and connection id.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Printing.Filters
{
    public class FilterField
    {
        /// <summary>
        /// The public path always builds a non-void field; the void flag comes only from the
        /// internal constructor, such as the calls in Filter.MergeFiltersValuesOnly, or is carried
        /// over by AddValues.
        /// </summary>
        public FilterField(string name, Guid qvDataConnectionId, bool overrideValues = false,
            IEnumerable<FilterFieldValue> values = null) : this(name, qvDataConnectionId, overrideValues, values, false) { }

        private readonly string _name;
        private readonly Guid _qvDataConnectionId;
        // true if the search should take place only among a specified data set, false if the search should consider all the data
        private readonly bool _overrideValues;

        /// <summary>
        /// Not readonly because Values fills it on first read and keeps it from then on.
        /// </summary>
        private IReadOnlyCollection<FilterFieldValue> _values;
        // values whose type is neither Value nor String
        private readonly ImmutableHashSet<FilterFieldValue> _evaluateValues = ImmutableHashSet<FilterFieldValue>.Empty;
        // values whose type is Value or String
        private readonly ImmutableHashSet<FilterFieldValue> _nonEvaluateValues = ImmutableHashSet<FilterFieldValue>.Empty;
        // lazily evaluated hash code (null means not computed)
        private int? _hashcode = null;
        // true if the filter if a void filter
        private readonly bool _isVoid;

        /// <summary>
        /// Json.NET matches these parameters to the serialized Name, QvDataConnectionId,
        /// OverrideValues, Values and IsVoid properties. EvaluateValues and NonEvaluateValues are
        /// ignored in JSON, so the split into the two sets is rebuilt here from Values.
        /// </summary>
        [JsonConstructor]
        internal FilterField(string name, Guid qvDataConnectionId, bool overrideValues, IEnumerable<FilterFieldValue> values,
            bool isVoid)
        {
            if (name == null) throw new ArgumentNullException("name");

            // Only null and exactly empty names are rejected; a name made of spaces is accepted.
            if (name == String.Empty)
                throw new ArgumentException("Field's name cannot be empty");

            _name = name;
            _qvDataConnectionId = qvDataConnectionId;
            _overrideValues = overrideValues;
            _isVoid = isVoid;

            // With no values, both sets keep their Empty defaults and HasValues is false, so
            // Filter accepts such a field only if it is an override or void.
            if (values == null) return;

            HashSet<FilterFieldValue> nonEvaluateValues, evaluateValues;
            // Duplicate values collapse in the hash sets, and a null element throws before either
            // field is assigned.
            InternalDivideEvaluateFromNonEvaluateValues(values, out nonEvaluateValues, out evaluateValues);
            _nonEvaluateValues = nonEvaluateValues.ToImmutableHashSet();
            _evaluateValues = evaluateValues.ToImmutableHashSet();
        }

        /// <summary>
        /// AddValues uses this constructor with a name taken from an already validated instance, so
        /// the name is not checked again; null or empty sets leave the Empty defaults in place.
        /// </summary>
        private FilterField(string name, Guid qvDataConnectionId, bool overrideValues, ImmutableHashSet<FilterFieldValue> nonEvaluateValues,
            ImmutableHashSet<FilterFieldValue> evaluateValues, bool isVoid)
        {
            _name = name;
            _qvDataConnectionId = qvDataConnectionId;
            _overrideValues = overrideValues;

            if (nonEvaluateValues != null && !nonEvaluateValues.IsEmpty)
                _nonEvaluateValues = nonEvaluateValues;

            if (evaluateValues != null && !evaluateValues.IsEmpty)
                _evaluateValues = evaluateValues;

            _isVoid = isVoid;
        }

        public string Name => _name;

        public bool OverrideValues => _overrideValues;

        public Guid QvDataConnectionId => _qvDataConnectionId;

        /// <summary>
        /// This property lists all the available values for this field
        /// </summary>
        public IReadOnlyCollection<FilterFieldValue> Values
        {
            get
            {
                // The two sets can never share an element, because value equality includes the
                // type and the type decides the set. So the union has exactly as many items as
                // both sets together.
                return _values ?? (_values = _nonEvaluateValues.Union(_evaluateValues));
            }
        }

        /// <summary>
        /// This property just to iterate over the evaluate values per field
        /// </summary>
        [JsonIgnore]
        public IReadOnlyCollection<FilterFieldValue> EvaluateValues => _evaluateValues;

        [JsonIgnore]
        public IReadOnlyCollection<FilterFieldValue> NonEvaluateValues => _nonEvaluateValues;

        /// <summary>
        /// Tells if the field has void support. This means that no matter what
        /// values are included, the server will check for additional void
        /// values
        /// </summary>
        public bool IsVoid => _isVoid;

        [JsonIgnore]
        public bool HasValues => !_nonEvaluateValues.IsEmpty || !_evaluateValues.IsEmpty;

        [JsonIgnore]
        public bool HasNonEvaluateValues => !_nonEvaluateValues.IsEmpty;

        [JsonIgnore]
        public bool HasEvaluateValues => !_evaluateValues.IsEmpty;

        /// <summary>
        /// Compares the field name and field connection Id
        /// </summary>
        public bool HasSameNameAndConnection(FilterField other)
        {
            // Values and flags are ignored here; the string comparison is ordinal and
            // case-sensitive, so "Sales" and "sales" differ.
            return _name.Equals(other._name) && _qvDataConnectionId.Equals(other._qvDataConnectionId);
        }

        public FilterField AddValues(params FilterFieldValue[] values)
        {
            if (values == null) throw new ArgumentNullException("values");

            return AddValues(values.AsEnumerable());
        }

        public FilterField AddValues(IEnumerable<FilterFieldValue> values)
        {
            if (values == null) throw new ArgumentNullException("values");

            HashSet<FilterFieldValue> nonEvaluateValues, evaluateValues;
            InternalDivideEvaluateFromNonEvaluateValues(values, out nonEvaluateValues, out evaluateValues);

            if (nonEvaluateValues.Count == 0 && evaluateValues.Count == 0)
                return this;

            // Returns this only when no values were passed; otherwise the result is always a new
            // field. Each of its sets is reused as is when the incoming values are a subset of it.
            // For example, a field holding Numeric:5 that is given Numeric:5 and one evaluate
            // value keeps the same plain set and gets a widened evaluate set.
            return new FilterField(_name, _qvDataConnectionId, _overrideValues, nonEvaluateValues.IsSubsetOf(_nonEvaluateValues) ?
                _nonEvaluateValues : _nonEvaluateValues.Union(nonEvaluateValues),
                evaluateValues.IsSubsetOf(_evaluateValues) ? _evaluateValues : _evaluateValues.Union(evaluateValues), _isVoid);
        }

        private void InternalDivideEvaluateFromNonEvaluateValues(IEnumerable<FilterFieldValue> values,
            out HashSet<FilterFieldValue> nonEvaluateValues, out HashSet<FilterFieldValue> evaluateValues)
        {
            nonEvaluateValues = new HashSet<FilterFieldValue>();
            evaluateValues = new HashSet<FilterFieldValue>();

            foreach (var value in values)
            {
                // Raises ArgumentException rather than ArgumentNullException; the output sets are
                // only locals of the caller, so nothing is stored when this throws.
                if (value == null)
                    throw new ArgumentException("One or more values are null", "values");

                // Numeric, Value and String types are plain values; the rest are evaluate values.
                if (value.IsValueType)
                    nonEvaluateValues.Add(value);
                else
                    evaluateValues.Add(value);
            }
        }

        protected bool Equals(FilterField other)
        {
            // Every part must match; the value sets are compared as sets, so the order in which
            // values were inserted does not matter.
            return _overrideValues == other._overrideValues &&
                _isVoid == other._isVoid &&
                _qvDataConnectionId.Equals(other._qvDataConnectionId) &&
                String.Equals(_name, other._name) &&
                _nonEvaluateValues.SetEquals(other._nonEvaluateValues) &&
                _evaluateValues.SetEquals(other._evaluateValues);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type comparison means a subclass instance never equals a plain
            // FilterField.
            return obj.GetType() == GetType() && Equals((FilterField)obj);
        }

        public override int GetHashCode()
        {
            if (_hashcode != null)
                return _hashcode.Value;

            // unchecked lets the weighted sum wrap on overflow instead of throwing. Each value
            // adds its own term, so the result does not depend on the order in which the sets are
            // enumerated, which keeps it consistent with SetEquals in Equals.
            unchecked
            {
                var hashCode = 7 * _overrideValues.GetHashCode();
                hashCode += 11 * _isVoid.GetHashCode();
                hashCode += 13 * _name.GetHashCode();
                hashCode += 17 * _qvDataConnectionId.GetHashCode();

                foreach (var evaluateValue in _evaluateValues)
                {
                    var value = evaluateValue;
                    hashCode += 19 * value.GetHashCode();
                }

                foreach (var nonEvaluateValue in _nonEvaluateValues)
                {
                    var value = nonEvaluateValue;
                    hashCode += 23 * value.GetHashCode();
                }

                // Caching is sound because every input to the hash is readonly.
                _hashcode = hashCode; // Store the hashcode as it is immutable
                return hashCode;
            }
        }

        public override string ToString()
        {
            var valuesString = string.Format("[{0}]", string.Join(", ", Values));

            // The placeholders are out of order: {0} is the name, {2} the id, {3} the values, {1}
            // the override flag and {4} the void flag. A sample result is "Name: Sales,
            // ConnectionId: <id>, Values: [Numeric:5], Override: False, Void: False".
            return String.Format("Name: {0}, ConnectionId: {2}, Values: {3}, Override: {1}, Void: {4}",
                Name, OverrideValues, QvDataConnectionId, valuesString, IsVoid);
        }
    }
}
