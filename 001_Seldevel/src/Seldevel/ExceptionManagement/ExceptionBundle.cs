using System;

namespace Seldevel.ExceptionManagement
{
    /// <summary>
    /// A support bundle built around one exception.
    /// </summary>
    public class ExceptionBundle
    {
        public ExceptionBundle(Exception e)
        {
            this.Exception = e;
        }

        public Exception Exception { get; }
    }
}
