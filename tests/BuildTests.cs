using Xunit;

namespace Tests
{
    public class DecoderTests
    {
        [Fact]
        public void HiddenStringWithoutKeyComesBackUnchanged()
        {
            Assert.Equal("\u0001x", StringDecoder.DecodeString("\u0001x", 7));
        }
    }
}
