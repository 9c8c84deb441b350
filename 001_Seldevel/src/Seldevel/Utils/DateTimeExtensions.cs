/*
 * Converts between DateTime and Unix-epoch milliseconds, and formats a time as invariant 24-hour
 * HH:mm:ss.
 */
using System;
using System.Globalization;

namespace Seldevel.Utils
{
    public static class DateTimeExtensions
    {
        public static long ToUnixTime(this DateTime t)
        {
            // A local time is made UTC first, and the cast drops any fraction of a millisecond.
            return (long)(t.ToUniversalTime() - DateTime.UnixEpoch).TotalMilliseconds;
        }

        public static DateTime FromUnixTime(this long ms)
        {
            return DateTime.UnixEpoch.AddMilliseconds(ms);
        }

        public static string ToLongTimeStringInvariant(this DateTime t)
        {
            return t.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
