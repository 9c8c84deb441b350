// Stands in for AppKit's NSFont (macOS).
using Foundation;

namespace AppKit
{
    public class NSFont : NSObject
    {
        public string FontName { get; private set; }
        public double PointSize { get; private set; }

        public static NSFont FromFontName(string fontName, double fontSize) => new NSFont { FontName = fontName, PointSize = fontSize };
    }
}
