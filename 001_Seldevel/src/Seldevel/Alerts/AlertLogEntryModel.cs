using System;
using App.Alerts;

namespace Seldevel.Alerts
{
    /// <summary>
    /// One row of an alert's log: a change of level.
    /// </summary>
    public class AlertLogEntryModel
    {
        public AlertLogEntryModel(DateTime time, AlertLevel level, string text)
        {
            Time = time;
            Level = level;
            Text = text;
        }

        public DateTime Time { get; }

        public AlertLevel Level { get; }

        public string Text { get; }
    }
}
