using System.Linq;
using Xunit;

namespace Garvovex.Engine.Tests
{
    public class PagerTests
    {
        [Fact]
        public void Pages_move_by_their_height_and_missing_pages_become_the_default()
        {
            // The null entry checks the fallback page for missing entries.
            var pages = new[] { new NxPage { Top = 40, Height = 20, Width = 3 }, null };

            // 40 + 20 gives 60. The null entry first becomes the default page (Top 0, Height 20)
            // and then moves by its height to Top 20.
            Assert.Equal(new[] { 60, 20 }, Pager.Next(pages).Select(p => p.Top));
            // Previous moves back by the height: 60 − 20 = 40 and 20 − 20 = 0.
            Assert.Equal(new[] { 40, 0 }, Pager.Previous(new[] { new NxPage { Top = 60, Height = 20 }, new NxPage { Top = 20, Height = 20 } }).Select(p => p.Top));
            Assert.Equal(new[] { 0 }, Pager.First(new[] { new NxPage { Top = 80, Height = 20 } }).Select(p => p.Top));
            // Last takes the total row count: 100 − 20 = 80.
            Assert.Equal(new[] { 80 }, Pager.Last(new[] { new NxPage { Height = 20 } }, 100).Select(p => p.Top));

            // A null array gives one default page that is not moved: Top 0, Height 20, Width 1.
            var fallback = Pager.Next(null).Single();
            Assert.Equal(new[] { 0, 20, 1 }, new[] { fallback.Top, fallback.Height, fallback.Width });
        }
    }
}
