/*
 * Holds the engine's trace interval, which is ten seconds unless set.
 */
using System;

namespace Seldevel.Settings
{
    public class EngineSettings
    {
        public TimeSpan TraceInterval { get; set; } = TimeSpan.FromSeconds(10.0);
    }
}
