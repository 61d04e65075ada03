using renrorel;
using Xunit;

namespace Tests.Renrorel
{
    public class NormalOpTimeEncoderTests
    {
        [Fact]
        public void HoursSetOnADayAreEncodedAndReadBack()
        {
            NormalOpTimeEncoder encoder = new NormalOpTimeEncoder("");
            encoder[1, 0] = true;
            encoder[1, 9] = true;

            NormalOpTimeEncoder decoded = new NormalOpTimeEncoder(encoder.ToString());
            Assert.True(decoded[1, 9]);
            Assert.True(decoded[1, 0]);
            Assert.False(decoded[1, 8]);
            Assert.False(decoded[2, 9]);
        }
    }
}
