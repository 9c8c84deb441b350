/*
 * Exception type for summary-modification errors, whose three constructors pass any message and
 * inner exception straight to Exception.
 */
using System;
using System.Reflection;

namespace Seldevel.Alerts.Actions
{
    [Obfuscation(ApplyToMembers = true)]
    public class ModifySummaryException : Exception
    {
        public ModifySummaryException()
        {
        }

        public ModifySummaryException(string message) : base(message)
        {
        }

        public ModifySummaryException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
