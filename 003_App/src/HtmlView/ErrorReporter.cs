/*
 * Keeps one shared instance that writes each exception it is given to standard error.
 */
using System;

namespace App.HtmlView
{
    internal class ErrorReporter
    {
        private static readonly ErrorReporter instance = new ErrorReporter();

        public static ErrorReporter b() => instance;

        public void b(Exception ex) => Console.Error.WriteLine(ex);
    }
}
