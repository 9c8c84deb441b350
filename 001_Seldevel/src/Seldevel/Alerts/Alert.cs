/*
 * Builds alerts from JSON and runs them on each completed trace. Load creates each condition and
 * action by matching its TypeID against the assembly's concrete types and fills its [Setting]
 * properties from the JSON. Start must run before traces arrive: it resets the level and starts
 * conditions, then actions. NewTrace feeds the sample to every condition, takes the highest state
 * as the level, logs and raises a change, and runs actions while High. It holds the log lock
 * throughout, which also keeps concurrent traces from interleaving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CollectorHub;
using Newtonsoft.Json.Linq;
using Seldevel.Alerts.Conditions;
using Seldevel.Model;
using Seldevel.Settings;
using App.Alerts;

namespace Seldevel.Alerts
{
    /// <summary>
    /// A named set of conditions and actions of a collector. Its level is the highest of its
    /// conditions'; while it is High its actions run. Each change of level is logged and raised.
    /// </summary>
    public class Alert : IAlertLogSource
    {
        /// <summary>
        /// Its lock guards both the entries and each whole NewTrace evaluation.
        /// </summary>
        private readonly List<AlertLogEntryModel> log = new List<AlertLogEntryModel>();

        public string Name { get; set; }

        public List<AlertCondition> Conditions { get; } = new List<AlertCondition>();

        public List<AlertAction> Actions { get; } = new List<AlertAction>();

        public AlertLevel Level { get; private set; }

        public event AlertHandler AlertHandler;

        /// <summary>
        /// Errors of its conditions and actions.
        /// </summary>
        public event Action<Exception> Error;

        /// <summary>
        /// Reads alerts from their JSON: each condition and action by its TypeID with its
        /// [Setting] values; a value not given keeps the attribute's default.
        /// </summary>
        public static List<Alert> Load(JArray alerts)
        {
            var result = new List<Alert>();
            // A null array gives an empty list rather than an error.
            if (alerts == null)
            {
                return result;
            }

            foreach (JObject item in alerts)
            {
                var alert = new Alert { Name = item.Value<string>("Name") };
                // A missing Conditions or Actions key counts as an empty list.
                foreach (JObject json in item["Conditions"] ?? new JArray())
                {
                    AlertCondition condition = Create<AlertCondition>(json, c => c.TypeID);
                    if (condition is QualityThresholdCondition quality)
                    {
                        // Find gives null when no shipped definition has this id.
                        quality.QualityDefPS = QualityDefPS.Find(quality.QualityDefId);
                    }
                    alert.Conditions.Add(condition);
                }
                foreach (JObject json in item["Actions"] ?? new JArray())
                {
                    alert.Actions.Add(Create<AlertAction>(json, a => a.TypeID));
                }
                result.Add(alert);
            }

            return result;
        }

        private static T Create<T>(JObject json, Func<T, string> typeID)
        {
            string id = json.Value<string>("TypeID");
            // Creates one instance of every concrete type assignable to T, only to read its
            // TypeID, and returns the first match. Each such type needs a public parameterless
            // constructor or Activator throws.
            foreach (Type type in typeof(Alert).Assembly.GetTypes().Where(t => !t.IsAbstract && typeof(T).IsAssignableFrom(t)))
            {
                var item = (T)Activator.CreateInstance(type);
                if (typeID(item) != id)
                {
                    continue;
                }

                foreach (PropertyInfo property in type.GetProperties())
                {
                    // Only [Setting] properties named in the JSON are set; the others keep the
                    // defaults applied by the constructor.
                    if (property.GetCustomAttribute<SettingAttribute>() != null && json[property.Name] != null)
                    {
                        // ToObject throws if the JSON value cannot convert to the property type,
                        // and that aborts the whole Load.
                        property.SetValue(item, json[property.Name].ToObject(property.PropertyType));
                    }
                }
                return item;
            }

            // An unknown id also aborts Load, so one bad entry loses every alert in the array.
            throw new ArgumentException("Unknown alert TypeID: " + id);
        }

        public void Start(ICollector collector, HostInfo host)
        {
            // Conditions are started before actions, so actions see conditions that are already
            // running.
            Level = AlertLevel.Low;
            foreach (AlertCondition condition in Conditions)
            {
                condition.Start(collector, host);
            }
            foreach (AlertAction action in Actions)
            {
                action.Start(this, collector, host);
            }
        }

        public void Stop()
        {
            foreach (AlertCondition condition in Conditions)
            {
                condition.Stop();
            }
            foreach (AlertAction action in Actions)
            {
                action.Stop();
            }
        }

        /// <summary>
        /// Evaluates the conditions on a completed trace (sample = the target's latency), then
        /// logs and raises a change of level and runs the actions while High. An exception of a
        /// condition or action goes to Error.
        /// </summary>
        public void NewTrace(ITraceEventArgs args, float sample)
        {
            lock (log)
            {
                try
                {
                    foreach (AlertCondition condition in Conditions)
                    {
                        condition.NewSample(sample, args.TraceDate);
                    }

                    // The level is the highest condition state by AlertLevel's ordering, and Low
                    // with no conditions. For example, states Medium and High give High.
                    AlertLevel level = Conditions.Select(c => c.CurrentConditionState).DefaultIfEmpty(AlertLevel.Low).Max();
                    bool changed = level != Level;
                    Level = level;

                    if (changed)
                    {
                        // The log text names the types of the conditions now at the new level,
                        // joined with ", ".
                        string text = string.Join(", ", Conditions.Where(c => c.CurrentConditionState == level).Select(c => c.TypeName));
                        log.Add(new AlertLogEntryModel(args.TraceDate, level, text));
                        // Handlers run inside the lock, so a handler that calls back into NewTrace
                        // on another thread waits.
                        AlertHandler?.Invoke(this, level, args.TraceDate);
                    }

                    // Actions run on every trace while High; changed is true only on the trace
                    // that raised the level.
                    if (level == AlertLevel.High)
                    {
                        foreach (AlertAction action in Actions)
                        {
                            action.PerformAction(level, changed, args);
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception skips the rest of this trace's conditions or actions, but Level
                    // may already hold the new value.
                    OnError(e);
                }
            }
        }

        public IEnumerable<AlertLogEntryModel> GetLogEntries()
        {
            lock (log)
            {
                // Returns a copy made under the lock, so callers can enumerate it while traces add
                // entries.
                return log.ToList();
            }
        }

        internal void OnError(Exception e)
        {
            Error?.Invoke(e);
        }
    }
}
