using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Printing.Filters.Exceptions;

namespace Garvovex.Printing.Filters
{
    /// <summary>
    /// Represents a set of filter fields that will be applied to a report. Two filters will be taken as equal if and only if
    /// they contain exactly the same fields.
    /// </summary>
    public class Filter
    {
        /// <summary>
        /// A null enumeration gives an empty filter; otherwise every field is checked for nulls,
        /// missing values and duplicates before being stored.
        /// </summary>
        public Filter(IEnumerable<FilterField> fields = null) : this(fields, false) { }

        /// <summary>
        /// Starts as the shared empty set so that a null argument in the constructor leaves a
        /// usable, empty filter.
        /// </summary>
        private readonly ImmutableHashSet<FilterField> _fields = ImmutableHashSet<FilterField>.Empty;
        // lazily evaluated hash code (null means not computed)
        private int? _hashcode = null;
        /// <summary>
        /// Cached lazily like the hash code; safe only because the field set never changes after
        /// construction.
        /// </summary>
        private bool? _isVoid = null;
        private bool? _hasEvaluates = null;

        /// <summary>
        /// Internal constructor used to prevent double checking on filter fields
        /// </summary>
        private Filter(IEnumerable<FilterField> fields, bool fieldsAlreadyChecked)
        {
            if (fields == null)
                return;

            // Skipping the check is only valid for sets already produced by
            // InternalChecksFilterFields or by set operations on checked fields.
            _fields = (fieldsAlreadyChecked ? fields : InternalChecksFilterFields(fields)).ToImmutableHashSet();
        }

        /// <summary>
        /// The list of contained fields
        /// </summary>
        public IReadOnlyCollection<FilterField> Fields => _fields;

        [JsonIgnore]
        public bool IsVoid => _isVoid ?? (_isVoid = _fields.Any(f => f.IsVoid)).Value;

        [JsonIgnore]
        public bool HasFields => !_fields.IsEmpty;

        [JsonIgnore]
        public bool HasEvaluates => _hasEvaluates ?? (_hasEvaluates = _fields.Any(f => f.HasEvaluateValues)).Value;

        /// <summary>
        /// Returns a filter that has the sum of all the added fields. Despite being immutable now, if the filter is empty
        /// it will return the same filter. Otherwise, it will return a new filter that has the added fields
        /// </summary>
        /// <exception cref="ArgumentNullException">When the passed parameter is null or any of the fields inside the array</exception>
        /// <exception cref="FieldConflictException">When the filter contains more than one field with the same field name
        /// and connection id</exception>
        /// <exception cref="System.ArgumentException">When any of the fields is not an override, nor a void one and at the same
        /// time doesn't own any field value</exception>
        public Filter AddFields(params FilterField[] fields)
        {
            if (fields == null)
                throw new ArgumentNullException(nameof(fields));

            return AddFields(fields.AsEnumerable());
        }

        /// <summary>
        /// Returns a filter that has the sum of all the added fields. Despite being immutable now, if the filter is empty
        /// it will return the same filter. Otherwise, it will return a new filter that has the added fields
        /// </summary>
        /// <exception cref="ArgumentNullException">When the passed parameter is null or any of the fields inside the enumeration</exception>
        /// <exception cref="FieldConflictException">When the filter contains more than one field with the same field name
        /// and connection id</exception>
        /// <exception cref="System.ArgumentException">When any of the fields is not an override, nor a void one and at the same
        /// time doesn't own any field value</exception>
        public Filter AddFields(IEnumerable<FilterField> fields)
        {
            if (fields == null)
                throw new ArgumentNullException(nameof(fields));

            var newFields = InternalChecksFilterFields(fields);
            // An empty argument returns this same instance, so callers may see reference equality
            // after a no-op add.
            if (newFields.Count == 0)
                return this;

            // Then, add the previously existing fields checking that no duplication was made
            foreach (var field in _fields)
            {
                // HashSet.Add uses FilterField equality, so only a field identical in every part
                // (values, override, void) conflicts here; two fields with the same name and
                // connection but different values are both kept.
                if (!newFields.Add(field))
                    throw new FieldConflictException(string.Format("Cannot add field {0} of connection {1} since it was already " +
                        "present in the filter",
                        field.Name, field.QvDataConnectionId));
            }

            // The merged set was built from checked new fields plus already checked existing ones,
            // so no second check is needed.
            return new Filter(newFields, true);
        }

        /// <summary>
        /// Returns a filter that has the difference between this filter and the removed fields. Despite being immutable now,
        /// if the filter is empty it will return the same filter. Otherwise, it will return a new filter that has the removed
        /// fields
        /// </summary>
        /// <exception cref="ArgumentNullException">When the passed parameter is null or any of the fields inside the array</exception>
        /// <exception cref="FieldConflictException">When the filter contains more than one field with the same field name
        /// and connection id</exception>
        /// <exception cref="System.ArgumentException">When any of the fields is not an override, nor a void one and at the same
        /// time doesn't own any field value</exception>
        public Filter RemoveFields(params FilterField[] fields)
        {
            if (fields == null)
                throw new ArgumentNullException(nameof(fields));

            return RemoveFields(fields.AsEnumerable());
        }

        /// <summary>
        /// Returns a filter that has the difference between this filter and the removed fields. Despite being immutable now,
        /// if the filter is empty it will return the same filter. Otherwise, it will return a new filter that has the removed
        /// fields
        /// </summary>
        /// <exception cref="ArgumentNullException">When the passed parameter is null or any of the fields inside the enumeration</exception>
        /// <exception cref="System.ArgumentException">When any of the fields is not an override, nor a void one and at the same
        /// time doesn't own any field value</exception>
        public Filter RemoveFields(IEnumerable<FilterField> fields)
        {
            if (fields == null)
                throw new ArgumentNullException(nameof(fields));

            // Removal also rejects null, duplicate or value-less non-override, non-void fields,
            // exactly as adding does.
            var fieldsToRemove = InternalChecksFilterFields(fields);

            if (fieldsToRemove.Count == 0)
                return this;

            // Except matches whole-field equality, so a field that differs in any value or flag is
            // silently left in place.
            return new Filter(_fields.Except(fieldsToRemove), true);
        }

        /// <summary>
        /// Returns a filter that has nothing in common with this one
        /// </summary>
        public Filter RemoveAllFields()
        {
            return _fields.IsEmpty ? this : new Filter();
        }

        /// <summary>
        /// Groups all the field filters individually by the contained connection Id. If this filter until now has no field, a list
        /// holding only this filter will be returned.
        /// Otherwise, the returned list will be of the same size as how many different connection Ids of the fields contained, and each of the contained filter
        /// will have fields that have all the same connection Id. The union of the filter fields sets will be the same that this current filter contains
        /// </summary>
        public List<Filter> GroupedByConnId()
        {
            if (_fields.Count > 0)
            {
                var list = new List<Filter>();
                // Each group is passed through the public constructor and so is checked again; the
                // groups are already valid, so this never throws.
                foreach (var group in _fields.GroupBy(f => f.QvDataConnectionId))
                    list.Add(new Filter(group));

                return list;
            }

            // An empty filter yields a one-element list rather than an empty one, so callers
            // always get at least one filter.
            return new List<Filter> { this };
        }

        /// <summary>
        /// Static method that merges a group of filters into a single one
        /// </summary>
        /// <exception cref="ArgumentNullException">When the passed parameter is null or any of the fields inside the array</exception>
        /// <exception cref="ArgumentException">When any of the filters is null or contains fields owning evaluate values</exception>
        public static Filter MergeFiltersValuesOnly(params Filter[] filters)
        {
            if (filters == null)
                throw new ArgumentNullException(nameof(filters));

            return MergeFiltersValuesOnly(filters.AsEnumerable());
        }

        /// <summary>
        /// Static method that merges a group of filters into a single one
        /// </summary>
        /// <exception cref="ArgumentNullException">When the passed enumerable is null or contains any null element</exception>
        /// <exception cref="ArgumentException">When any of the filters is null or contains fields owning evaluate values</exception>
        public static Filter MergeFiltersValuesOnly(IEnumerable<Filter> filters)
        {
            // Later filters win or narrow earlier ones, so the enumeration order matters.
            if (filters == null) throw new ArgumentNullException("filters");
            var finalFilter = new Filter();

            foreach (var filter in filters)
            {
                if (filter == null)
                    throw new ArgumentException("One or more filters are null", "filters");

                // Merging the fields of the filter of the same Qv Data connections together
                foreach (var currentField in filter._fields)
                {
                    if (currentField.HasEvaluateValues)
                        throw new ArgumentException(string.Format("Field {0} of connection {1} has evaluate values", currentField.Name,
                            currentField.QvDataConnectionId), "filters");

                    // At most one field per name and connection can exist in finalFilter, because
                    // every step below removes the old field before adding its replacement, so
                    // SingleOrDefault does not throw.
                    var checkField = finalFilter._fields.SingleOrDefault(field => field.HasSameNameAndConnection(currentField));

                    // If the filter doesn't have this field, just add the field now
                    if (checkField == null)
                    {
                        finalFilter = finalFilter.AddFields(currentField);
                        continue;
                    }

                    // The existing field is always removed first; each branch below then adds
                    // exactly one replacement.
                    finalFilter = finalFilter.RemoveFields(checkField);

                    // When override is true, don't do anything with the fields since the current new field already is an override
                    if (currentField.OverrideValues)
                    {
                        finalFilter = finalFilter.AddFields(currentField);
                        continue;
                    }

                    // At this point current field (new field from filters) and check fields don't have evaluate values (exception thrown before)

                    // If the current filter field doesn't have non-evaluate values...
                    if (!checkField.HasNonEvaluateValues)
                    {
                        // ...and it's not an override nor it has void support, just add the field (check the Filter Class documentation to see how
                        // to handle a void field in a filter sequence)
                        if (!checkField.OverrideValues && (currentField.IsVoid || !checkField.IsVoid))
                        {
                            finalFilter = finalFilter.AddFields(currentField);
                            continue;
                        }

                        // ...else just add a void field (either it is an override or it merged a void along the way, so that
                        // the filter doesn't sum up exclusively the current new field. Just show a void state
                        finalFilter = finalFilter.AddFields(new FilterField(currentField.Name, currentField.QvDataConnectionId,
                            checkField.OverrideValues, currentField.Values, checkField.IsVoid || currentField.IsVoid));
                        continue;
                    }

                    // If the current new field doesn't have non-evaluate values (it has been checked above that it has no evaluate ones either)...
                    if (!currentField.HasNonEvaluateValues)
                    {
                        // ...and its check field has void support, simply add the check field
                        if (checkField.IsVoid && !currentField.IsVoid)
                        {
                            finalFilter = finalFilter.AddFields(checkField);
                            continue;
                        }

                        // ...else just add a void field (either it is an override or it merged a void along the way, so that
                        // the filter doesn't sum up exclusively the current new field. Just show a void state
                        finalFilter = finalFilter.AddFields(new FilterField(checkField.Name, checkField.QvDataConnectionId,
                            checkField.OverrideValues, checkField.Values, checkField.IsVoid || currentField.IsVoid));
                        continue;
                    }

                    // At this point BOTH (the search field and the check field) HAVE non-evaluate values

                    // Merge the set of values present in the already existing field with the new field
                    var mergedFields = new HashSet<FilterFieldValue>(checkField.NonEvaluateValues.Intersect(currentField.NonEvaluateValues));
                    finalFilter = finalFilter.AddFields(new FilterField(currentField.Name, currentField.QvDataConnectionId, checkField.OverrideValues,
                        mergedFields, !(mergedFields.Count != 0 && !checkField.IsVoid) || currentField.IsVoid));
                }
            }

            return finalFilter;
        }

        /// <summary>
        /// Returns a fresh mutable set that the caller may extend, as AddFields does.
        /// </summary>
        private HashSet<FilterField> InternalChecksFilterFields(IEnumerable<FilterField> fields)
        {
            var filterFields = new HashSet<FilterField>();

            foreach (var field in fields)
            {
                if (field == null)
                    throw new ArgumentException("One or more fields are null", "fields");

                // If the filter field has no values, it is not considered an override and not a void one either, throw an exception
                if (!field.OverrideValues && !field.IsVoid && !field.HasValues)
                    throw new ArgumentException(String.Format("Cannot add/remove field {0} because it has no values and it is not an override nor a void one",
                        field.Name), "fields");

                if (!filterFields.Add(field))
                    throw new FieldConflictException(String.Format("Cannot add/remove field {0} of connection {1} several times",
                        field.Name, field.QvDataConnectionId));
            }

            return filterFields;
        }

        protected bool Equals(Filter other)
        {
            if (_fields.Count != other._fields.Count)
                return false;

            // The cached flags are compared only when both sides have computed them; this is a
            // cheap early rejection and does not change the result.
            if (_isVoid != null && other._isVoid != null)
            {
                if (_isVoid.Value != other._isVoid.Value)
                    return false;
            }

            if (_hasEvaluates != null && other._hasEvaluates != null)
            {
                if (_hasEvaluates.Value != other._hasEvaluates.Value)
                    return false;
            }

            return _fields.SetEquals(other._fields);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match keeps equality symmetric with subclasses.
            return obj.GetType() == typeof(Filter) && Equals((Filter)obj);
        }

        public override int GetHashCode()
        {
            if (_hashcode != null)
                return _hashcode.Value;

            var hashCode = 0;

            foreach (var field in _fields)
            {
                // Addition is independent of order, which matches the unordered SetEquals used in
                // Equals.
                hashCode += (31 * field.GetHashCode());
            }

            _hashcode = hashCode; // Store the hashcode as it is immutable
            return hashCode;
        }

        public override string ToString()
        {
            var fieldsString = string.Format("[{0}]", string.Join(", ", Fields));

            return String.Format("Fields: {0}, Void: {1}", fieldsString, IsVoid);
        }
    }
}
