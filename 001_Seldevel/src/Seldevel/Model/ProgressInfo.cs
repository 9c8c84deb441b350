/*
 * Tracks a long operation's progress as a percentage and raises events for progress and
 * completion. It also carries a cancellation source that the operation's code can check.
 */
using System;
using System.Threading;

namespace Seldevel.Model
{
    public class ProgressInfo
    {
        private readonly CancellationTokenSource m_CancelTokenSource = new CancellationTokenSource();

        public event Dq ProgressChanged;

        public event Action CurrentOperationsCompleted;

        public CancellationTokenSource CancelTokenSource
        {
            get { return m_CancelTokenSource; }
        }

        public float TotalOperations { get; set; }

        public float CompletedOperations { get; set; }

        public ProgressInfo()
        {
        }

        public void UpdateProgress(float percent, string text)
        {
            // Derives the completed count from the percentage. For example, TotalOperations 200 at
            // 25 percent gives 50.
            this.CompletedOperations = this.TotalOperations * percent / 100f;
            this.ProgressChanged?.Invoke(percent, text);
        }

        public void SetCurrentOperationCompleted()
        {
            this.CurrentOperationsCompleted?.Invoke();
        }
    }
}
