// Stands in for AppKit's NSApplication (macOS): it counts the times it is brought forward.
namespace AppKit
{
    public class NSApplication : NSResponder
    {
        public static NSApplication SharedApplication { get; } = new NSApplication();

        public int ActivationCount { get; private set; }

        public void ActivateIgnoringOtherApps(bool flag)
        {
            ActivationCount++;
        }
    }
}
