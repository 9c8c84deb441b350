/*
 * Combines several child progress reports into one aggregate ProgressInfo. A caller sets the
 * aggregate with SetRootProgress and then registers each child. Each change to a child sums every
 * child's totals into the aggregate under a lock on the children list. When the last child
 * completes, the aggregate is cleared and marked completed. An update is published only when the
 * fraction has moved by at least 0.01 and enough time has passed since the last publish, and
 * changes that arrive while no aggregate is set are dropped.
 */
using System;
using System.Collections.Generic;
using Seldevel.Model;
using Localization;
using c;

namespace App.Routing
{
    internal class ProgressTracker
    {
        /// <summary>
        /// 100 ms as TimeSpan ticks (1,000,000), compared with the difference between successive
        /// cX.A() readings.
        /// </summary>
        private static long MinUpdateInterval = TimeSpan.FromMilliseconds(100.0).Ticks;

        private ProgressInfo aggregate;

        private List<ProgressInfo> children = new List<ProgressInfo>();

        private float lastFraction;

        private const float MinFractionStep = 0.01f;

        private long lastUpdateTicks;

        public List<ProgressInfo> GetChildren()
        {
            return children;
        }

        private void SetChildren(List<ProgressInfo> value)
        {
            children = value;
        }

        public ProgressInfo GetAggregate()
        {
            return aggregate;
        }

        private void SetAggregate(ProgressInfo value)
        {
            aggregate = value;
        }

        public bool HasAggregate()
        {
            return GetAggregate() != null;
        }

        public void SetRootProgress(ProgressInfo progress)
        {
            SetAggregate(progress);
        }

        public void Register(ProgressInfo progress)
        {
            lock (GetChildren())
            {
                GetChildren().Add(progress);
            }
            // Kept in a variable so the same delegate instance can be unsubscribed when the child
            // completes.
            Dq handler = null;
            handler = delegate
            {
                UpdateAggregate(progress);
            };
            progress.ProgressChanged += handler;
            progress.CurrentOperationsCompleted += delegate
            {
                progress.ProgressChanged -= handler;
                ProgressInfo progressInfo = null;
                lock (GetChildren())
                {
                    GetChildren().Remove(progress);
                    // Recomputing after removal drops this child's totals; with no children left,
                    // 0/0 gives NaN and nothing is published.
                    UpdateAggregate(progress);
                    if (GetChildren().Count == 0)
                    {
                        progressInfo = GetAggregate();
                        SetAggregate(null);
                    }
                }
                // Completion is signalled after the lock is released, so its handlers run without
                // holding the children lock.
                progressInfo?.SetCurrentOperationCompleted();
            };
        }

        private void UpdateAggregate(ProgressInfo progress)
        {
            string text = null;
            float num = 0f;
            ProgressInfo aggregate = null;
            lock (GetChildren())
            {
                if (GetAggregate() == null)
                {
                    return;
                }
                GetAggregate().TotalOperations = 0f;
                GetAggregate().CompletedOperations = 0f;
                foreach (ProgressInfo item in GetChildren())
                {
                    GetAggregate().TotalOperations += item.TotalOperations;
                    GetAggregate().CompletedOperations += item.CompletedOperations;
                }
                // Example: children at 10 of 40 and 5 of 60 give 15/100 = 0.15. A NaN fraction
                // from zero totals fails the step test below.
                num = GetAggregate().CompletedOperations / GetAggregate().TotalOperations;
                if (Math.Abs(lastFraction - num) >= MinFractionStep)
                {
                    long now = cX.A();
                    if (now - lastUpdateTicks >= MinUpdateInterval)
                    {
                        lastUpdateTicks = now;
                        lastFraction = num;
                        text = string.Format(AlertText.Gt(), GetAggregate().CompletedOperations, GetAggregate().TotalOperations);
                        aggregate = GetAggregate();
                    }
                }
            }
            if (text != null)
            {
                // Called outside the lock, with the fraction scaled to a percentage, so 0.15
                // becomes 15.
                aggregate.UpdateProgress(num * 100f, text);
            }
        }
    }
}
