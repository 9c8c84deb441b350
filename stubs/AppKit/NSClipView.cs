// Stands in for AppKit's NSClipView (macOS).
using CoreGraphics;

namespace AppKit
{
    public class NSClipView : NSView
    {
        public NSClipView(CGRect frame) : base(frame)
        {
        }
    }
}
