// Stands in for AppKit's NSWindow (macOS): its content view and its first responder.
namespace AppKit
{
    public class NSWindow : NSResponder
    {
        private NSView contentView;

        public NSResponder FirstResponder { get; private set; }

        public NSView ContentView
        {
            get => contentView;
            set
            {
                contentView = value;
                value.window = this;
            }
        }

        public bool MakeFirstResponder(NSResponder responder)
        {
            if (FirstResponder == responder)
            {
                return true;
            }
            if (FirstResponder != null && !FirstResponder.ResignFirstResponder())
            {
                return false;
            }
            FirstResponder = responder;
            return responder == null || responder.BecomeFirstResponder();
        }
    }
}
