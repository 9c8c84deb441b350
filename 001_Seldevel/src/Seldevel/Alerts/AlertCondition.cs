using System;
using CollectorHub;
using Seldevel.Model;
using Seldevel.Settings;
using App.Alerts;

namespace Seldevel.Alerts
{
    /// <summary>
    /// One test of an alert, evaluated after each completed trace. Its state is Low until it has
    /// been evaluated, then Medium (not met) or High (met).
    /// </summary>
    public abstract class AlertCondition
    {
        private static readonly Jint.Engine SharedEngine = new Jint.Engine();

        protected AlertCondition()
        {
            SettingAttribute.ApplyDefaults(this);
        }

        public abstract string TypeID { get; }

        public abstract string TypeName { get; }

        public AlertLevel CurrentConditionState { get; protected set; }

        public ICollector Collector { get; private set; }

        public HostInfo Host { get; private set; }

        /// <summary>
        /// The script engine that all conditions share; callers lock on it.
        /// </summary>
        public Jint.Engine Engine => SharedEngine;

        public void Start(ICollector collector, HostInfo host)
        {
            Collector = collector;
            Host = host;
            CurrentConditionState = AlertLevel.Low;
            PerformStart();
        }

        public void Stop()
        {
            PerformStop();
        }

        protected abstract void PerformStart();

        protected abstract void PerformStop();

        /// <summary>
        /// Called per completed trace: sample is the target's latency, timeStamp the trace start.
        /// </summary>
        public abstract void NewSample(float sample, DateTime timeStamp);
    }
}
