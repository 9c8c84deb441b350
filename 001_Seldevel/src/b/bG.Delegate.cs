using System;

namespace b
{
    /// <summary>
    /// Runs a due trace task: timerSkew is how late the tick is, wasPaused tells that the task is
    /// the first after a start, timerSetTime is the UTC time the tick was armed.
    /// </summary>
    public delegate void bG(TimeSpan timerSkew, bool wasPaused, DateTime timerSetTime);
}
