// Stands in for AppKit's NSScrollView (macOS): a clip view that holds the document view.
using CoreGraphics;

namespace AppKit
{
    public class NSScrollView : NSView
    {
        public NSScrollView(CGRect frame) : base(frame)
        {
            ContentView = new NSClipView(new CGRect(new CGPoint(0, 0), frame.Size));
            AddSubview(ContentView);
        }

        public NSClipView ContentView { get; }
        public CGSize ContentSize => ContentView.Frame.Size;
        public bool AutohidesScrollers { get; set; }
        public bool HasHorizontalScroller { get; set; }
        public bool HasVerticalScroller { get; set; }

        public NSView DocumentView
        {
            get => ContentView.Subviews.Length > 0 ? ContentView.Subviews[0] : null;
            set
            {
                DocumentView?.RemoveFromSuperview();
                ContentView.AddSubview(value);
            }
        }
    }
}
