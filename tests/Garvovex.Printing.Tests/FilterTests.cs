using System;
using System.Linq;
using Garvovex.Printing.Filters;
using Garvovex.Printing.Filters.Exceptions;
using Xunit;

namespace Garvovex.Printing.Tests
{
    public class FilterTests
    {
        /// <summary>
        /// All fields share this single connection id.
        /// </summary>
        static readonly Guid Conn = Guid.NewGuid();

        /// <summary>
        /// Every value built here has the String type.
        /// </summary>
        static FilterField Field(string name, bool overrideValues, params string[] values) =>
            new FilterField(name, Conn, overrideValues, values.Select(v => new FilterFieldValue(v, FilterFieldValueType.String)));

        static Filter Of(FilterField field) => new Filter(new[] { field });

        [Fact]
        public void ValueFiltersMergeByIntersectionAndEmptyIntersectionIsVoid()
        {
            // Two value filters on the same field become one filter holding the intersection:
            // {2019, 2020} ∩ {2020, 2021} = {2020}.
            var sequence = new FilterSequence().AddFilters(Of(Field("Year", false, "2019", "2020")), Of(Field("Year", false, "2020", "2021")));

            var year = sequence.Filters.Single().Fields.Single();
            Assert.Equal(new[] { "2020" }, year.Values.Select(v => v.Value));
            Assert.False(sequence.IsVoid);

            // {2020} ∩ {1999} is empty, which makes the whole sequence void.
            Assert.True(sequence.AddFilters(Of(Field("Year", false, "1999"))).IsVoid);
        }

        [Fact]
        public void NumericValuesMergeAsValuesNotEvaluates()
        {
            // Numeric values are compared as numbers and come back as doubles: 2020 becomes
            // 2020.0.
            var merged = Filter.MergeFiltersValuesOnly(
                Of(new FilterField("Year", Conn, false, new[] { new FilterFieldValue(2019), new FilterFieldValue(2020) })),
                Of(new FilterField("Year", Conn, false, new[] { new FilterFieldValue(2020) })));

            var year = merged.Fields.Single();
            Assert.False(year.HasEvaluateValues);
            Assert.Equal(new object[] { 2020.0 }, year.Values.Select(v => v.Value));
        }

        [Fact]
        public void EvaluateFilterSplitsMergingAndLaterOverrideWins()
        {
            // The evaluate filter is kept as its own entry, the same instance, and the Year
            // filters on either side are not merged across it, which gives 3 filters.
            var evaluate = Of(new FilterField("Sales", Conn, false, new[] { new FilterFieldValue(">5", FilterFieldValueType.Evaluate) }));
            var split = new FilterSequence().AddFilters(Of(Field("Year", false, "2020")), evaluate, Of(Field("Year", false, "2021")));
            Assert.Equal(3, split.Filters.Count);
            Assert.Same(evaluate, split.Filters[1]);

            // With override set, the later Year values replace the earlier ones instead of
            // intersecting with them. Region is kept, and everything merges into one filter.
            var overridden = new FilterSequence().AddFilters(Of(Field("Year", false, "2020")), Of(Field("Region", false, "North")),
                Of(Field("Year", true, "2022")));
            var fields = overridden.Filters.Single().Fields;
            Assert.Equal(new[] { "2022" }, fields.Single(f => f.Name == "Year").Values.Select(v => v.Value));
            Assert.Contains(fields, f => f.Name == "Region");
        }

        [Fact]
        public void InvalidFieldsAreRejected()
        {
            // A field with no values is rejected when the filter is built.
            Assert.Throws<ArgumentException>(() => Of(new FilterField("Year", Conn)));
            // The same field name twice in one filter is a conflict, even with identical values.
            Assert.Throws<FieldConflictException>(() => Of(Field("Year", false, "2020")).AddFields(Field("Year", false, "2020")));
            // MergeFiltersValuesOnly refuses evaluate values.
            Assert.Throws<ArgumentException>(() => Filter.MergeFiltersValuesOnly(
                Of(new FilterField("Sales", Conn, false, new[] { new FilterFieldValue(">5", FilterFieldValueType.Evaluate) }))));
        }
    }
}
