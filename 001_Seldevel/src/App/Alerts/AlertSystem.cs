/*
 * Declares alert callback signatures, a three-step severity scale and a source that yields alert
 * log entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Seldevel.Alerts;

namespace App.Alerts {
    public delegate void AlertHandler(Alert alert, AlertLevel logEvent, DateTime at);

    /// <summary>
    /// Values rise with severity, so levels can be compared numerically.
    /// </summary>
    public enum AlertLevel {
        Low = 0,
        Medium = 1,
        High = 2
    }

    public delegate void ClientAlertActionHandler(IClientAlertActionEventArgs e);

    public interface IAlertLogSource {
        [SpecialName]
        IEnumerable<AlertLogEntryModel> GetLogEntries();
    }
}
