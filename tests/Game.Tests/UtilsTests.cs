using ZenveVik.Utils;
using Xunit;

namespace Game.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void ValueRangesReadInOrderWhenStoredSwapped()
        {
            ValueRangeInt ints = new ValueRangeInt(5, 2);
            ValueRangeFloat floats = new ValueRangeFloat(3.5f, 1.5f);

            Assert.Equal((2, 5), (ints.Min, ints.Max));
            Assert.Equal((1.5f, 3.5f), (floats.Min, floats.Max));
            Assert.Equal("2-5", ints.GetText());
            Assert.Equal(2.5f, floats.GetAvg());
        }

        [Fact]
        public void ValueRangeIntContainsBothEnds()
        {
            ValueRangeInt range = new ValueRangeInt(1, 3);

            Assert.True(range.Contains(1));
            Assert.True(range.Contains(3));
            Assert.False(range.Contains(0));
            Assert.False(range.Contains(4));
            for (int i = 0; i < 50; i++)
                Assert.True(range.Contains(range.GetRandom()));
        }
    }
}
