using MidaDex.NetAssembly;
using Xunit;

namespace MidaDex.Tests
{
    public class FontEncoderTests
    {
        [Fact]
        public void Code128AutoStartsInSetCForLeadingDigits()
        {
            // "12345": start C (105, Í), 12, 34, code B (100, È), '5' (21), check 54.
            Assert.Equal("Í,BÈ5VÎ", new FontEncoder().Code128("12345"));
        }
    }
}
