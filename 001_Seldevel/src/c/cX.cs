/*
 * Reads the current UTC time as ticks, the clock for task due times.
 */
using System;

namespace c
{
    public static class cX
    {
        public static long A() => DateTime.UtcNow.Ticks;
    }
}
