using System;

namespace Utils
{
    public static class Clock
    {
        /// <summary>
        /// Where UtcNow comes from; tests may replace it.
        /// </summary>
        public static Func<DateTime> Source = () => DateTime.UtcNow;

        public static DateTime UtcNow => Source();
    }
}
