/*
 * Produces long IDs that pack a per-instance player key above the whole seconds elapsed since a
 * fixed epoch, allowing at most one ID per second per instance. NewId reads the UTC clock, rejects
 * a second earlier than or equal to the last one with SnowflakeException, stores it in
 * lastTimestamp, then ORs the shifted key with the low 30 bits of the seconds.
 */
using System;

namespace Game
{
    /// <summary>
    /// 雪花生成器（但是不带机器Id），用于生成时间戳ID
    /// </summary>
    public class SnowflakeGenerator
    {
        private long lastTimestamp;
        private int playerKey;

        private readonly DateTime startTime = new DateTime(2022, 11, 11);

        private const int timestampBits = 30;
        /// <summary>
        /// Keeps 30 bits of seconds, about 34 years before the count wraps.
        /// </summary>
        private const int timestampMask = (1 << timestampBits) - 1;

        private const int playerKeyBits = 32; // PlayerKey 占用32位，因为playerKey本身是非负int，用32位才能装下
        private const int playerKeyShift = timestampBits; // int playerKey 会被左移30位，以此将其于timestamp区分开来
        /// <summary>
        /// Covers bits 30 through 61, so the key never overlaps the timestamp bits.
        /// </summary>
        private const long playerKeyMask = ((1L << playerKeyBits) - 1) << playerKeyShift;


        public SnowflakeGenerator(int playerKey)
        {
            this.playerKey = playerKey;
        }

        public long NewId()
        {
            // UTC does not move back when daylight saving time ends, as local time does.
            var timestamp = (long) DateTime.UtcNow.Subtract(startTime).TotalSeconds;
            if (timestamp < lastTimestamp)
                throw new SnowflakeException("当前时间戳早于上一次生成时的时间戳。");

            // 每1秒只能产生一个
            if (timestamp == lastTimestamp)
                throw new SnowflakeException("尝试在生成的1秒冷却中再次生成一个Id。");

            lastTimestamp = timestamp;

            var playerKeyPart = (long) playerKey << playerKeyShift & playerKeyMask;

            var timestampPart = timestamp & timestampMask;

            // Example: key 5 and 100 seconds give (5 << 30) | 100 = 5368709220.
            return playerKeyPart | timestampPart;
        }
    }

    public class SnowflakeException : Exception
    {
        public SnowflakeException(string message) : base(message)
        {
        }
    }
}
