/*
 * Turns raw values read from a binary history stream into strings, UTC times and floats.
 */
using System;
using System.IO;

namespace PingHistory
{
    public static class ValueDecoder
    {
        public static string A(BinaryReader r)
        {
            return r.ReadString();
        }

        public static DateTime A(double time, int offsetMinutes)
        {
            // Adds offsetMinutes to the OLE Automation date, then only marks the result as UTC;
            // SpecifyKind does not shift the value.
            return DateTime.SpecifyKind(DateTime.FromOADate(time).AddMinutes(offsetMinutes), DateTimeKind.Utc);
        }

        public static float A(short raw)
        {
            return (float)raw;
        }
    }
}
