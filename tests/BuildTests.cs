extern alias TemplateEditorAssembly;

using Xunit;

namespace Tests
{
    public class DecoderTests
    {
        [Fact]
        public void HiddenStringWithoutKeyComesBackUnchanged()
        {
            Assert.Equal("\u0001x", TemplateEditorAssembly::StringDecoder.DecodeString("\u0001x", 7));
        }
    }
}
