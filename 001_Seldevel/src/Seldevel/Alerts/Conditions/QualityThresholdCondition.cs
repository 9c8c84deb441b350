/*
 * Sets the alert state from a quality category that ScoreCalculator computes over the collector's
 * trace history. PerformStart seeds the calculator with the collector's previous sample date. Each
 * NewSample picks a start date: the calculator's previous trace date, or on first use a window
 * built from QualityDefPS sizes. It then makes the collector load that range and scores the trace
 * at the sample timestamp. Changing ThresholdType reinitializes the calculator, and setting
 * QualityDefPS passes the definition on to it.
 */
using MetaUI;
using System;
using System.Reflection;
using Seldevel.Common;
using Seldevel.Model;
using Seldevel.Settings;
using B;
using App.Alerts;

namespace Seldevel.Alerts.Conditions
{
    /// <summary>
    /// Alerts when the quality category reaches the configured ThresholdType. "FAIR" (any case)
    /// raises High on both Fair and Poor, and any other value raises High only on Poor.
    /// </summary>
    [Obfuscation(ApplyToMembers = true)]
    public class QualityThresholdCondition : AlertCondition
    {
        public override string TypeID => "QualityThreshold";

        public override string TypeName => "Quality Threshold";

        private string _thresholdType;
        [Setting("FAIR", ProductOS.NotSpecified, true)]
        public string ThresholdType
        {
            get => _thresholdType;
            set
            {
                // The comparison ignores case, so setting "fair" after "FAIR" keeps the stored
                // text and does not reinitialize the calculator.
                if (string.Equals(value, _thresholdType, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                _thresholdType = value;
                // This depends on scoreCalculator being created by its field initializer, which
                // runs before any property setter can be called.
                scoreCalculator.InitializeCalculator();
            }
        }

        [Setting(0, ProductOS.NotSpecified, true)]
        public int QualityDefId { get; set; }

        private QualityDefPS _qualityDefPS;
        /// <summary>
        /// Null is accepted and passed on to the calculator. NewSample returns without changing the
        /// state until a definition is set.
        /// </summary>
        public QualityDefPS QualityDefPS
        {
            get => _qualityDefPS;
            set {
                _qualityDefPS = value;
                scoreCalculator.SetQualityDefPS(value);
            }
        }

        private readonly ScoreCalculator scoreCalculator = new ScoreCalculator();

        protected override void PerformStart()
        {
            scoreCalculator.PrevTraceDate = Collector.PreviousSampleStartDate();
        }

        protected override void PerformStop()
        {

        }

        public override void NewSample(float sample, DateTime timeStamp)
        {
            if (QualityDefPS == null)
            {
                return;
            }

            var endDate = timeStamp;
            DateTime startDate;

            // DateTime.MinValue means there is no previous trace date. Then the window spans
            // sample, dropout and ignore-after-no-data sizes. For example, 60000 + 10000 + 5000 ms
            // starts the range 75 s before the timestamp.
            if (scoreCalculator.GetPrevTraceDate() == DateTime.MinValue)
            {
                startDate = endDate - TimeSpan.FromMilliseconds(QualityDefPS.SampleSizeMsec + QualityDefPS.DropoutSizeMsec + QualityDefPS.IgnoreTimeAfterNoDataMsec);
            }
            else
            {
                startDate = scoreCalculator.GetPrevTraceDate();
            }

            using (Collector.TracePacket("HostAlertConditionManager.QualityThresholdCondition.NewSample", timeStamp))
            {
                // The range must be loaded before scoring, because CalculateTraceScore reads the
                // collector's TraceDictionary.
                Collector.EnsureSampleRangeLoaded(startDate, endDate, 2);
                scoreCalculator.CalculateTraceScore(timeStamp, Collector.TraceDictionary, Host);

                var scoredLevel = scoreCalculator.GetQualityCategory();
                // Good resets to Medium. None leaves the state unchanged. Any category not listed
                // throws.
                switch (scoredLevel)
                {
                    case QualityCategoryPS.Good:
                        CurrentConditionState = AlertLevel.Medium;
                        return;

                    case QualityCategoryPS.Fair:
                    case QualityCategoryPS.Poor:
                        // With ThresholdType "Poor", a Fair score gives Medium and a Poor score
                        // gives High. With "fair", both give High.
                        if (string.Equals(ThresholdType, "FAIR", StringComparison.OrdinalIgnoreCase) || scoredLevel == QualityCategoryPS.Poor)
                        {
                            CurrentConditionState = AlertLevel.High;
                        }
                        else
                        {
                            CurrentConditionState = AlertLevel.Medium;
                        }
                        break;

                    case QualityCategoryPS.None:
                        return;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
