using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Extensions;
using Xunit;

namespace SelneTro.ExtendedFramework.Tests
{
    public class ExtensionsTests
    {
        /// <summary>
        /// A byte-backed flags enum: None and Read carry EnumMember values, while Write and Delete
        /// have none, so the strict-mode tests use those two.
        /// </summary>
        [Flags]
        public enum Rights : byte
        {
            [EnumMember(Value = "none")] None = 0,
            [EnumMember(Value = "read")] Read = 1,
            Write = 2,
            Delete = 4
        }

        [Fact]
        public void FullOuterJoin_PairsMatchesAndKeepsUnmatchedOfBothSides()
        {
            // Keys are compared as strings. 2 matches "2", 1 and 3 have no right match, and "4"
            // has no left match, so there are 1 + 2 + 1 = 4 pairs.
            var pairs = new[] { 1, 2, 3 }.FullOuterJoin(new[] { "2", "4" }, l => l.ToString(), r => r).ToList();

            Assert.Equal(4, pairs.Count);
            Assert.Contains(pairs, p => p.Left == 2 && p.Right == "2");
            Assert.Contains(pairs, p => p.Left == 1 && p.Right == null);
            // A right-only pair gets default(int), which is 0, as its Left.
            Assert.Contains(pairs, p => p.Left == 0 && p.Right == "4");
        }

        [Fact]
        public void Sequences_DistinctByDelegate_ChunkAndTakeAllButLast()
        {
            // The first item of each equal group is kept: "a" comes before "A" and "B" comes
            // before "b".
            Assert.Equal(new[] { "a", "B" }, new[] { "a", "A", "B", "b" }.Distinct((x, y) => string.Equals(x, y, StringComparison.OrdinalIgnoreCase)));
            // Five items in chunks of 2 give sizes 2, 2, 1, so the last chunk holds the remainder.
            Assert.Equal(new[] { 2, 2, 1 }, Enumerable.Range(1, 5).Chunk(2).Select(c => c.Count()));
            Assert.Equal(new[] { 1, 2 }, new[] { 1, 2, 3 }.TakeAllButLast());
            Assert.Empty(new[] { 1 }.TakeAllButLast());
        }

        [Fact]
        public void EnumFlags_SetUnsetAndTestOnByteEnum()
        {
            var rights = Rights.Read.Set(Rights.Delete);

            Assert.Equal(Rights.Read | Rights.Delete, rights);
            Assert.True(rights.IsSet(Rights.Read | Rights.Delete));
            // With several flags, IsSet needs all of them, so Write being missing makes it false.
            Assert.False(rights.IsSet(Rights.Read | Rights.Write));
            Assert.Equal(Rights.Delete, rights.Unset(Rights.Read));
            // None is listed as well, even though no bit is set for it.
            Assert.Equal(new List<Rights> { Rights.None, Rights.Read, Rights.Delete }, rights.AsList());
        }

        [Fact]
        public void EnumMemberValues_StrictModeRejectsMissingAttribute()
        {
            Assert.Equal("read", Rights.Read.ToEnumMemberValue());
            Assert.Equal(Rights.Read, "read".FromEnumMemberValue<Rights>());
            Assert.Throws<InvalidOperationException>(() => Rights.Write.ToEnumMemberValue());
            // When strict is off, a member without the attribute falls back to its own name, in
            // both directions.
            Assert.Equal("Write", Rights.Write.ToEnumMemberValue(strict: false));
            Assert.Throws<InvalidOperationException>(() => "Write".FromEnumMemberValue<Rights>());
            Assert.Equal(Rights.Write, "Write".FromEnumMemberValue<Rights>(strict: false));
        }

        [Fact]
        public void Strings_ComparisonContainsAlphaNumericAndStableGuid()
        {
            Assert.True("Hello World".Contains("WORLD", StringComparison.OrdinalIgnoreCase));
            Assert.False("Hello World".Contains("WORLD", StringComparison.Ordinal));
            Assert.True("abc123".IsAlphaNumeric());
            Assert.False("abc 123".IsAlphaNumeric());
            Assert.Equal("a-b".CreateGuid(), "a-b".CreateGuid());
            Assert.NotEqual("a-b".CreateGuid(), "a-c".CreateGuid());
        }

        [Fact]
        public void MonthlyOccurrence_FindsNthAndLastWeekdayOfMonth()
        {
            // March 2024: Mondays are the 4th, 11th, 18th and 25th.
            Assert.True(new DateTime(2024, 3, 11).Is(MonthlyOccurrence.Second, DayOfWeek.Monday));
            // The 18th is the third Monday.
            Assert.False(new DateTime(2024, 3, 18).Is(MonthlyOccurrence.Second, DayOfWeek.Monday));
            Assert.True(new DateTime(2024, 3, 25).Is(MonthlyOccurrence.Last, DayOfWeek.Monday));
            // The 18th is not the last Monday, because the 25th follows it in the same month.
            Assert.False(new DateTime(2024, 3, 18).Is(MonthlyOccurrence.Last, DayOfWeek.Monday));
        }

        [Fact]
        public void ElapsedWeeksAndMonths_CountTheBoundaryWhateverTheTimeOfDay()
        {
            // 3 March 2024 is a Sunday, the invariant culture's first day of the week.
            var invariant = System.Globalization.DateTimeFormatInfo.InvariantInfo;
            // Only 22 hours pass, but a week start is crossed, so the count is 1.
            Assert.Equal(1, new DateTime(2024, 3, 2, 10, 0, 0).ElapsedWeeksTo(new DateTime(2024, 3, 3, 8, 0, 0), invariant));
            // The month boundary counts even though less than a day passes.
            Assert.Equal(1, new DateTime(2024, 1, 31, 10, 0, 0).ElapsedMonthsTo(new DateTime(2024, 2, 1, 8, 0, 0)));
        }

        [Fact]
        public void GetPrettyName_WritesGenericArguments()
        {
            // CLR type names (String, Int32) are used rather than C# keywords, and nested generics
            // are expanded too.
            Assert.Equal("Dictionary<String, List<Int32>>", typeof(Dictionary<string, List<int>>).GetPrettyName());
        }
    }
}
