using System;

namespace PickGold.Database
{
    /// <summary>
    /// Key helpers for the platform's tables.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// A new Guid whose last six bytes hold the current time, so that keys made later sort
        /// after keys made earlier.
        /// </summary>
        public static Guid? NewDateCombine()
        {
            byte[] bytes = Guid.NewGuid().ToByteArray();
            long ticks = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            for (int i = 0; i < 6; i++)
                bytes[15 - i] = (byte)(ticks >> (8 * i));
            return new Guid(bytes);
        }
    }
}
