/*
 * Callback that HardCollector uses to forward exceptions raised by its tracer.
 */
using System;

namespace App.Routing
{
    public delegate void ExceptionHandler(Exception ex);
}
