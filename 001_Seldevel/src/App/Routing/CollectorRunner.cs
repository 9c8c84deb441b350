using System;
using System.Threading;
using CollectorHub;
using Seldevel.Controller;

namespace App.Routing
{
    /// <summary>
    /// Runs on its own thread until cancelled. Each time the signal is set it starts the collectors
    /// that are waiting to run, the ones not started yet (Uninitialized); a start that throws goes
    /// to the error callback and the others still run.
    /// </summary>
    public class CollectorRunner
    {
        private readonly CancellationTokenSource cancellation;

        private readonly AutoResetEvent signal;

        private readonly Action<Exception> onError;

        private readonly Func<Seldevel.Licensing.LicenseStatusMode> licenceMode;

        private readonly Func<HardCollector[]> collectors;

        private Thread thread;

        public CollectorRunner(CancellationTokenSource cancellation, AutoResetEvent signal, Action<Exception> onError, Func<Seldevel.Licensing.LicenseStatusMode> licenceMode, Func<HardCollector[]> collectors)
        {
            this.cancellation = cancellation;
            this.signal = signal;
            this.onError = onError;
            this.licenceMode = licenceMode;
            this.collectors = collectors;
        }

        public void Start()
        {
            this.thread = new Thread(this.Run) { IsBackground = true, Name = nameof(CollectorRunner) };
            this.thread.Start();
        }

        /// <summary>
        /// Waits for the thread to end; the owner cancels first.
        /// </summary>
        public void Join()
        {
            this.thread?.Join();
        }

        private void Run()
        {
            WaitHandle[] handles = { this.signal, this.cancellation.Token.WaitHandle };
            while (WaitHandle.WaitAny(handles) == 0 && !this.cancellation.IsCancellationRequested)
            {
                foreach (HardCollector collector in this.collectors())
                {
                    try
                    {
                        if (collector.k() == CollectorStatus.Uninitialized)
                        {
                            collector.Start();
                        }
                    }
                    catch (Exception e)
                    {
                        this.onError(e);
                    }
                }
            }
        }
    }
}
