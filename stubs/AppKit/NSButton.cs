// Stands in for AppKit's NSButton (macOS): a click turns a switch over and turns a radio on,
// then sends the action.
using Foundation;

namespace AppKit
{
    public class NSButton : NSControl
    {
        private NSButtonType type = NSButtonType.MomentaryPushIn;

        public string Title { get; set; } = "";
        public NSCellStateValue State { get; set; }
        public NSColor ContentTintColor { get; set; }

        public void SetButtonType(NSButtonType type)
        {
            this.type = type;
        }

        public override void PerformClick(NSObject sender)
        {
            if (type == NSButtonType.Switch)
            {
                State = State == NSCellStateValue.On ? NSCellStateValue.Off : NSCellStateValue.On;
            }
            else if (type == NSButtonType.Radio)
            {
                State = NSCellStateValue.On;
            }
            base.PerformClick(sender);
        }
    }
}
