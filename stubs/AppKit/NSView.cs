// Stands in for AppKit's NSView (macOS): a frame in its superview and a list of subviews.
using System.Collections.Generic;
using CoreGraphics;
using Foundation;

namespace AppKit
{
    public class NSView : NSResponder
    {
        private readonly List<NSView> subviews = new List<NSView>();
        internal NSWindow window;

        public NSView()
        {
        }

        public NSView(CGRect frame)
        {
            Frame = frame;
        }

        public static NSString BoundsChangedNotification { get; } = new NSString("NSViewBoundsDidChangeNotification");
        public static NSString FrameChangedNotification { get; } = new NSString("NSViewFrameDidChangeNotification");

        public CGRect Frame { get; set; }
        public CGRect Bounds => new CGRect(new CGPoint(0, 0), Frame.Size);
        public NSView Superview { get; private set; }
        public NSView[] Subviews => subviews.ToArray();
        public NSWindow Window => window ?? Superview?.Window;
        public double AlphaValue { get; set; } = 1;
        public bool PostsBoundsChangedNotifications { get; set; }

        public void SetFrameSize(CGSize size)
        {
            Frame = new CGRect(Frame.Location, size);
        }

        public void AddSubview(NSView view)
        {
            view.RemoveFromSuperview();
            subviews.Add(view);
            view.Superview = this;
        }

        public void RemoveFromSuperview()
        {
            Superview?.subviews.Remove(this);
            Superview = null;
        }
    }
}
