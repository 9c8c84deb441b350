/*
 * Raises an alert when the host's MOS over a trailing window falls below a threshold. NewSample
 * fetches the host's trace statistics for the SecondsToExamine seconds ending at the sample
 * timestamp. It stores them in Stats and sets High or Medium from CalculateValue and
 * TotalPacketCount. CalculateValue looks up the catalog column named "MOS". For a script column,
 * it runs the column's script on the shared Engine with the needed stats set as globals. Any other
 * column is read directly.
 */
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Utils;
using Seldevel.Settings;
using Seldevel.Model;
using Seldevel.Common;
using MetaUI;
using Jint;
using Jint.Native;
using A;
using E;
using PingHistory;
using App.Alerts;

namespace Seldevel.Alerts.Conditions
{
	[Obfuscation(ApplyToMembers = true)]
	public class MOSCondition : AlertCondition
    {
        public override string TypeID => "MOS";

        public override string TypeName => "MOS";

        [SettingAttribute(4d, ProductOS.NotSpecified, true)]
        public float MOS { get; set; }

        [SettingAttribute(3600, ProductOS.NotSpecified, true)]
        public double SecondsToExamine { get; set; }

        [SettingAttribute(10, ProductOS.NotSpecified, true)]
        public int SamplesNeededToAlert { get; set; }

        /// <summary>
        /// This is the value of whichever stat GetStatToDisplay picks for the current Stats. It
        /// falls back to 0 when Stats or that stat is missing.
        /// </summary>
        public double TotalPacketCount => Stats?.StatDefs.GetStatToDisplay()?.Get(Stats) ?? 0;

	    public string[] StatsNeeded { get; set; }

	    public IRouteHostStat Stats { get; set; }

		protected override void PerformStart()
        {
        }

        protected override void PerformStop()
        {
        }

        public override void NewSample(float sample, DateTime timeStamp)
        {
			TimeSpan span = TimeSpan.FromSeconds(SecondsToExamine);
	        DateTime endTime = timeStamp;
	        DateTime startTime = endTime - span;

	        var statsResult =
				Collector.GetTraceStatsByHostIDs(new[] { Host.HostID }, startTime, endTime);

	        var stats = statsResult?.Stats;

	        // With no statistics returned, the condition state is left unchanged.
	        if (stats == null)
	        {
		        return;
	        }

			// Stats is overwritten on every sample, with null if the host has no entry. In that
			// case the state is also left unchanged.
			Stats = stats.FirstOrDefault(s => s.HostID == Host.HostID);
            
		    if (Stats != null)
            {
                using (Collector.TracePacket("HostAlertConditionManager.MOSCondition.NewSample", timeStamp))
                {
                    double calculatedValue = CalculateValue(Stats);

                    // Both parts must hold. With MOS 4, a value of 3.6 and a count of 12 against
                    // SamplesNeededToAlert 10 gives High. The same value with a count of 8 gives
                    // Medium.
                    if (calculatedValue < MOS && TotalPacketCount >= SamplesNeededToAlert)
                    {
                        CurrentConditionState = AlertLevel.High;
                    }
                    else
                    {
                        CurrentConditionState = AlertLevel.Medium;
                    }
                }
            }
		}

		public double CalculateValue(IRouteHostStat stats)
		{
            // Get the column for the result
            ColumnDef column = ColumnCatalog.Columns.FirstOrDefault(c => c.Name == "MOS");

            if (column is ScriptColumnDef)
		    {
				ScriptColumnDef calculatedColumn = (ScriptColumnDef) column;

			    var script = calculatedColumn.CalculationDef.Value<string>("Script");

			    // StatsNeeded is refreshed from the column definition on each call and keeps the
			    // last list used.
			    this.StatsNeeded = calculatedColumn.CalculationDef["StatsNeeded"].Values<string>().ToArray();

				lock (this.Engine)
				{
					// The script defines "calculate" on the shared engine, in the same section
					// that sets its inputs and invokes it.
					this.Engine.Execute(script);

					foreach (string definition in StatsNeeded)
					{
						// The inputs come from the Stats property, which NewSample sets to the
						// same object it passes in. A null definition name is bound as
						// "<unknown>".
						var stat = Stats?.StatDefs.GetStat(definition);
						var value = Stats?[stat];

						this.Engine.SetValue(definition ?? "<unknown>", value);
					}

					JsValue calculatedResult = this.Engine.Invoke("calculate", new ScriptContext());

					// A number is returned as is. A string goes through Double.Parse, which throws
					// if the text is not numeric. Any other non-null result throws, and a null
					// result gives 0.
					if (calculatedResult != null)
					{
						if (calculatedResult.IsNumber())
						{
							return calculatedResult.AsNumber();
						}

						if (calculatedResult.IsString())
						{
							return Double.Parse(calculatedResult.AsString());
						}

						throw new Exception("MOS result in function return of \"freashness\" wasn't numeric");
					}

					return 0;
				}
			}
		    else if (column != null)
		    {
			    // A non-script column is read directly from the passed stats. If no column is
			    // named "MOS", the result is 0.
			    return column.GetValue<double>(stats);
		    }

		    return 0;
		}
    }
}
