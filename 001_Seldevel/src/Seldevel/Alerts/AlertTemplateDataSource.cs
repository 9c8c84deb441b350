using System;
using CollectorHub;
using Seldevel.Model;

namespace Seldevel.Alerts
{
    /// <summary>
    /// The values an action's mustache template can name.
    /// </summary>
    public class AlertTemplateDataSource
    {
        public AlertAction AlertAction { get; set; }

        public ICollector Collector { get; set; }

        public HostInfo Host { get; set; }

        public string AlertName { get; set; }

        /// <summary>
        /// The local time of rendering.
        /// </summary>
        public DateTime Now => DateTime.Now;
    }
}
