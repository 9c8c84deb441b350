// Stands in for AppKit's NSGraphicsContext (macOS).
using Foundation;

namespace AppKit
{
    public class NSGraphicsContext : NSObject
    {
    }
}
