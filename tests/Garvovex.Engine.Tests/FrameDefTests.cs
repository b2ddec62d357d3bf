/*
 * This checks that FrameDef's MultiLine maps to qMultiLine and that -1 survives deserializing and
 * serializing unchanged.
 */
using Newtonsoft.Json;
using Xunit;

namespace Garvovex.Engine.Tests
{
    public class FrameDefTests
    {
        [Fact]
        public void MultiLine_reads_and_writes_the_single_line_value_minus_one()
        {
            var frame = JsonConvert.DeserializeObject<FrameDef>("{\"qMultiLine\":-1}");

            Assert.Equal(-1, frame.MultiLine);
            Assert.Contains("\"qMultiLine\":-1", JsonConvert.SerializeObject(frame));
        }
    }
}
