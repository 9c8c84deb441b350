using System;

namespace Seldevel.ExceptionManagement
{
    /// <summary>
    /// Stands for the missing exception of a support ticket opened without one.
    /// </summary>
    public class EmptySupportException : Exception
    {
    }
}
