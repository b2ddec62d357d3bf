using System.Linq;
using Newtonsoft.Json;
using Xunit;

namespace Garvovex.Engine.Extensions.Tests
{
    public class DataPageExtensionsTests
    {
        [Fact]
        public void Transform_maps_each_row_in_order_and_text_cells_are_not_numeric()
        {
            // A qNum of "NaN" marks a text cell; a number in qNum marks a numeric one.
            var page = JsonConvert.DeserializeObject<NxDataPage>(
                "{\"qMatrix\":[[{\"qText\":\"Oslo\",\"qNum\":\"NaN\"},{\"qText\":\"12\",\"qNum\":12}],[{\"qText\":\"Rome\",\"qNum\":\"NaN\"},{\"qText\":\"7\",\"qNum\":7}]]}");

            Assert.Equal(new[] { "Oslo=12", "Rome=7" }, page.Transform(row => row[0].Text + "=" + row[1].Num).ToArray());
            // AllCells flattens the matrix row by row, so the flags alternate text, number.
            Assert.Equal(new[] { false, true, false, true }, page.AllCells().Select(cell => cell.IsNumeric()).ToArray());
        }
    }
}
