using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Printing.Filters
{
    /// <summary>
    /// Class that contains a sequence of <see cref="Filter"/> in order to represent a so-called "Filter Sequence". These filter sequences are immutable
    /// when the for instance <see cref="AddFilters(Garvovex.Printing.Filters.Filter[])"/> method is used; then, a new filter sequence object (clone) is
    /// returned. Despite this, the "optimizations" taking place in several methods are intended to reduce the amount of filters of the sequence and be able
    /// to merge some of them if they are by some reason meant to do it by the end user
    /// </summary>
    public class FilterSequence
    {
        #region Filter Sequence Initialization

        // immutable
        private readonly List<Filter> _filters;

        // Lazily evaluated hash code; null means unevaluated
        private Nullable<Int32> _hash = null;

        private Nullable<Boolean> _isVoid = null;
        private Nullable<Boolean> _hasEvaluates = null;

        /// <summary>
        /// This is a mutable static field; reassigning it would change the value every caller
        /// shares.
        /// </summary>
        public static FilterSequence Empty = new FilterSequence();

        /// <summary>
        /// Default filter sequence class constructor, for empty instances
        /// </summary>
        public FilterSequence(String initialBookmarkId = null)
        {
            _filters = new List<Filter>();
            _initialBookmarkId = initialBookmarkId;
        }

        private readonly String _initialBookmarkId;

        /// <summary>
        /// Id of a Garvovex Sense bookmark essential to evaluate properly a report that depends on bookmarks
        /// </summary>
        public String InitialBookmarkId => _initialBookmarkId;

        /// <summary>
        /// Constructor for deserialization
        /// </summary>
        [JsonConstructor]
        public FilterSequence(IEnumerable<Filter> filters,
            String initialBookmarkId)
        {
            // Ensure the filters are reduced
            _filters = ReduceFilters(filters);
            _initialBookmarkId = initialBookmarkId;
        }

        #endregion

        [JsonIgnore]
        public Boolean IsVoid => _isVoid ?? (_isVoid = _filters.Any(f => f.IsVoid)).Value;

        public IReadOnlyList<Filter> Filters => _filters.AsReadOnly();

        [JsonIgnore]
        public Boolean HasEvaluateFilters => _hasEvaluates ?? (_hasEvaluates = _filters.Any(f => f.HasEvaluates)).Value;

        #region Ops

        public FilterSequence Concat(FilterSequence other)
        {
            if (other == null)
                throw new ArgumentNullException("other");

            return AddFilters(other._filters);
        }

        /// <summary>
        /// Immutable "add" method: a new filter sequence is returned that sums up both this and the filters passed
        /// as a parameter. Ignores filters that have no fields
        /// </summary>
        /// <exception cref="ArgumentNullException">When the passed argument is null or any of the filters inside the array</exception>
        public FilterSequence AddFilters(params Filter[] filters)
        {
            if (filters == null)
                throw new ArgumentNullException("filters");

            return AddFilters(filters.AsEnumerable());
        }

        /// <summary>
        /// Immutable "add" method: a new filter sequence is returned that sums up both this and the filters passed
        /// as a parameter. Ignores filters that have no fields
        /// </summary>
        /// <exception cref="ArgumentNullException">When the passed enumerable is null or any of the filters inside it</exception>
        public FilterSequence AddFilters(IEnumerable<Filter> filters)
        {
            if (filters == null)
                throw new ArgumentNullException("filters");

            // f.HasFields is read on each element, so a null element throws NullReferenceException
            // rather than ArgumentNullException.
            var filtersToAdd = filters.Where(f => f.HasFields).ToList();

            if (filtersToAdd.Count == 0)
                return this;
            
            // Note that the order in which the filters are passed to the Filter Sequence is relevant
            IEnumerable<Filter> allFilters = _filters.Concat(filtersToAdd);
            // Reduction runs over the whole combined list, so newly added override fields can
            // remove fields from earlier filters.
            return new FilterSequence(allFilters, InitialBookmarkId);
        }

        /// <summary>
        /// This method reduces the filter collection passed as a parameter to a shorter collection that produces the
        /// same "result" without producing any side effect (produce the capability to run with the same fields and values)
        /// </summary>
        private List<Filter> ReduceFilters(IEnumerable<Filter> filters)
        {
            if (filters == null) throw new ArgumentNullException("filters");
            
            // Get a list without empty filters (empty if there are no filters)
            var filtersWithFields = filters.Where(f => f.HasFields).ToList();
            if (filtersWithFields.Count == 0)
            {
                return filtersWithFields;
            }

            // Reverse them, so the last filter to configure the filter sequence has right of way
            filtersWithFields.Reverse();
            // The key joins name and connection id as text; a name ending in characters that look
            // like a GUID could collide with another key.
            var fieldsToBeDeleted = new HashSet<String>();

            var modifiedFilters = new List<Filter>();

            // Iterate each filter
            foreach (var filter in filtersWithFields)
            {
                // First, we remove all superdeleted fields (fields that will be overridden later by another override field)
                var filterRemovedDependingOnOverrides = filter.RemoveFields(
                    filter.Fields.Where(ff => fieldsToBeDeleted.Contains(ff.Name + ff.QvDataConnectionId))
                    );

                // Store the current filter in the new list of filters
                modifiedFilters.Add(filterRemovedDependingOnOverrides);

                // Calculate now all the fields that are OverrideValues, that will remove these fields from the parent
                // original filter of the reduced filter, to avoid "duplicated" channel notifications taking place
                var unionFields = filterRemovedDependingOnOverrides.Fields.Where(ff => ff.OverrideValues)
                    .Select(ff => ff.Name + ff.QvDataConnectionId);

                // Union the list of fields to be deleted to the unions just calculated
                fieldsToBeDeleted.UnionWith(unionFields);
            }

            // Restores the original order before merging, since merging depends on it.
            modifiedFilters.Reverse();
            
            var mergedFilters = MergeFilterSequence(modifiedFilters);

            return mergedFilters;
        }

        /// <summary>
        /// Runs of consecutive value-only filters collapse into one merged filter; filters with
        /// evaluate values stay in place and split the runs. For example, V1 V2 E V3 becomes
        /// M(V1,V2) E V3.
        /// </summary>
        private List<Filter> MergeFilterSequence(List<Filter> filtersToMerge)
        {
            if (filtersToMerge == null) throw new ArgumentNullException("filtersToMerge");

            var finalList = new List<Filter>();
            var filtersToMergeValuesOnly = new List<Filter>();

            foreach (var filter in filtersToMerge)
            {
                if (filter.HasEvaluates)
                {
                    if (filtersToMergeValuesOnly.Count > 0)
                    {
                        finalList.Add(Filter.MergeFiltersValuesOnly(filtersToMergeValuesOnly));
                        filtersToMergeValuesOnly = new List<Filter>();
                    }
                    finalList.Add(filter);
                }
                else
                {
                    filtersToMergeValuesOnly.Add(filter);
                }
            }

            // Flush filters to merge
            if (filtersToMergeValuesOnly.Count > 0)
                finalList.Add(Filter.MergeFiltersValuesOnly(filtersToMergeValuesOnly));

            return finalList;
        }

        #endregion

        #region Equality

        protected bool Equals(FilterSequence other)
        {
            // Check if filter sequences have the same amount of filters
            if (_filters.Count != other._filters.Count)
                return false;

            // Check if filter sequences have the same initial Garvovex Sense Bookmark Id
            if (InitialBookmarkId != other.InitialBookmarkId)
                return false;
            
            // Check if both filter sequences were initialized. In case they've been, compare them by their "IsVoid" attribute
            if (_isVoid != null && other._isVoid != null)
            {
                if (_isVoid.Value != other._isVoid.Value)
                    return false;
            }

            // Check if both filter sequences were initialized. In case they've been, compare them by their "HasEvaluates" attribute
            if (_hasEvaluates != null && other._hasEvaluates != null)
            {
                if (_hasEvaluates.Value != other._hasEvaluates.Value)
                    return false;
            }

            // Compare the fields of all the filters taking into account that the filters are already ordered
            for (var i = 0; i < _filters.Count; i++)
                if(!_filters[i].Equals(other._filters[i]))
                    return false;
            
            return true;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.GetType() == GetType() && Equals((FilterSequence)obj);
        }

        public override int GetHashCode()
        {
            if (_hash != null)
                return _hash.Value;

            var hashCode = 0;

            foreach (var filter in _filters)
            {
                // Unlike Filter's hash, filter order does not affect this sum although Equals
                // depends on order; this is allowed because equal sequences still hash equally.
                hashCode += (43*filter.GetHashCode());
            }

            if (InitialBookmarkId != null)
                hashCode += 47 * _initialBookmarkId.GetHashCode();

            _hash = hashCode; // Store the hashcode as it is immutable
            return hashCode;
        }

        #endregion

        public override string ToString()
        {
            var filtersString = string.Format("[{0}]", string.Join("\n", Filters));

            return String.Format("Filters: {2}, Bookmark: {0}, Void: {1}", InitialBookmarkId, IsVoid, filtersString);
        }
    }
}
