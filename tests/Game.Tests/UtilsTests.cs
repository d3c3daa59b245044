/*
 * Checks that ValueRangeInt(1, 3) counts both bounds as inside and the values just past them as
 * outside, and that 50 random draws all land inside the range.
 */
using ZenveVik.Utils;
using Xunit;

namespace Game.Tests
{
    public class UtilsTests
    {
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
