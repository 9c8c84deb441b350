using System;

namespace B
{
    /// <summary>
    /// Receives the action to run.
    /// </summary>
    public delegate void MainThreadInvoker(Action action);
}
