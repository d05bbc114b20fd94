/*
 * Checks the layout of the ids a SnowflakeGenerator makes: the player key sits above the low 30
 * bits, those bits hold whole seconds since the epoch the test subtracts, and asking for a second
 * id in the same second throws SnowflakeException.
 */
using System;
using Xunit;

namespace Game.Tests
{
    public class SnowflakeGeneratorTests
    {
        [Fact]
        public void idHoldsPlayerKeyAboveTimeBitsAndRefusesSecondIdInSameSecond()
        {
            var generator = new SnowflakeGenerator(5);
            // start right after a second begins, so both ids are asked for within the same second
            for (long second = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond; DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond == second;)
                System.Threading.Thread.Sleep(1);
            // Seconds are taken before NewId, so the id's time bits equal this value or one more.
            long seconds = (long)DateTime.UtcNow.Subtract(new DateTime(2022, 11, 11)).TotalSeconds;
            long id = generator.NewId();
            Assert.Equal(5L, id >> 30);
            // The mask (1 << 30) - 1 keeps only the low 30 time bits.
            Assert.InRange(id & ((1 << 30) - 1), seconds, seconds + 1);
            Assert.Throws<SnowflakeException>(() => generator.NewId());
        }

        [Fact]
        public void negativePlayerKeyKeepsOnlyThirtyTwoBits()
        {
            long id = new SnowflakeGenerator(-1).NewId();
            // A key of -1 shifts back out as 0xFFFFFFFF, not -1, so only its low 32 bits are kept.
            Assert.Equal(0xFFFFFFFFL, id >> 30);
        }
    }
}
