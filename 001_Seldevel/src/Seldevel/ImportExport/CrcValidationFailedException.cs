/*
 * Raised by the trace import when a key is given but the file has no stored check value, or has a
 * nonzero one that differs; HasCrc tells which case occurred and picks the message.
 */
using System;

namespace Seldevel.ImportExport
{
    [System.Reflection.Obfuscation(ApplyToMembers = true)]
    public class CrcValidationFailedException : Exception
    {
        private bool bun;
        public bool HasCrc { get { return bun; } private set { bun = value; } }
        public CrcValidationFailedException(bool hasCrc) : base(ToCrcExceptionMessage(hasCrc))
        {
            HasCrc = hasCrc;
        }
        public static string ToCrcExceptionMessage(bool hasCrc)
        {
            if (!hasCrc) return Localization.AlertText.dZ();
            return Localization.AlertText.dz();
        }
    }
}
