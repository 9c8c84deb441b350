// Stands in for AppKit's NSControl (macOS). Its value is one text, also read and written as a
// number, as in AppKit. PerformClick acts as the user would and sends the control's action
// (the Activated event).
using System;
using System.Globalization;
using Foundation;

namespace AppKit
{
    public class NSControl : NSView
    {
        public event EventHandler Activated;

        public bool Enabled { get; set; } = true;
        public string StringValue { get; set; } = "";
        public NSFont Font { get; set; }
        public string ToolTip { get; set; }

        public double DoubleValue
        {
            get => double.TryParse(StringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : 0;
            set => StringValue = value.ToString(CultureInfo.InvariantCulture);
        }

        public float FloatValue
        {
            get => (float)DoubleValue;
            set => DoubleValue = value;
        }

        public override bool AcceptsFirstResponder() => Enabled;

        public virtual void PerformClick(NSObject sender)
        {
            Activated?.Invoke(this, EventArgs.Empty);
        }
    }
}
