// Stands in for AppKit's NSWorkspace (macOS): it records each URL it is asked to open.
using System.Collections.Generic;
using Foundation;

namespace AppKit
{
    public class NSWorkspace : NSObject
    {
        public static NSWorkspace SharedWorkspace { get; } = new NSWorkspace();

        public List<string> OpenedUrls { get; } = new List<string>();

        public bool OpenUrl(NSUrl url)
        {
            OpenedUrls.Add(url.AbsoluteString);
            return true;
        }
    }
}
