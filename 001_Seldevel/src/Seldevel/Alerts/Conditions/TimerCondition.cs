/*
 * Raises High once every SecondsBetween seconds and sets Medium on the samples in between.
 * StartTime stores the last firing as milliseconds since DateTime.MinValue. Each sample rebuilds
 * that reference time, compares it in local time with the sample timestamp, and moves StartTime
 * forward when it fires.
 */
using System;
using System.Reflection;
using Seldevel.Common;
using Seldevel.Settings;
using App.Alerts;

namespace Seldevel.Alerts.Conditions
{
    [Obfuscation(ApplyToMembers = true)]
    public class TimerCondition : AlertCondition
    {
        public override string TypeID => "Timer";

        public override string TypeName => "Timer";

        [Setting(600, ProductOS.NotSpecified, true)]
        public double SecondsBetween { get; set; }

        [Setting]
        public double StartTime { get; set; }

        protected override void PerformStart()
        {

        }

        protected override void PerformStop()
        {
        }

        public override void NewSample(float sample, DateTime timeStamp)
        {
            // Medium is set first, so the state check in the firing condition always holds and
            // only the elapsed time decides.
            CurrentConditionState = AlertLevel.Medium;

            DateTime refDateTime;
            DateTime timeStampLocal;

            refDateTime = DateTime.MinValue;
            refDateTime = new DateTime(refDateTime.Ticks);
            // With StartTime 0 the reference is DateTime.MinValue, so the first sample fires at
            // once.
            refDateTime = refDateTime.AddMilliseconds(StartTime);
            // The rebuilt value has unspecified kind, which ToLocalTime treats as UTC.
            refDateTime = refDateTime.ToLocalTime();

            timeStampLocal = timeStamp.ToLocalTime();

            if ((timeStampLocal - refDateTime).TotalSeconds >= SecondsBetween && CurrentConditionState == AlertLevel.Medium)
            {
                refDateTime = DateTime.MinValue;
                // After firing, StartTime holds this sample's timestamp. With SecondsBetween 600,
                // the next High comes on the first sample at least 600 s later.
                StartTime = timeStamp.Subtract(new DateTime(refDateTime.Ticks)).TotalMilliseconds;
                CurrentConditionState = AlertLevel.High;
            }
        }
    }
}
