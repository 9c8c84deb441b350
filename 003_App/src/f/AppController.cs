using AppKit;
using Foundation;

namespace f
{
    /// <summary>
    /// The application object.
    /// </summary>
    public class AppController : NSObject
    {
        // Brings the application forward.
        public void w() => NSApplication.SharedApplication.ActivateIgnoringOtherApps(true);
    }
}
