/*
 * Callback that receives an ExceptionBundle gathered by the exception management code.
 */
using Seldevel.ExceptionManagement;

namespace App.Alerts
{
    public delegate void ServiceOptions(ExceptionBundle b);
}
