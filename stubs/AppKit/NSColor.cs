// Stands in for AppKit's NSColor (macOS): a named system colour or one made from a CGColor.
using CoreGraphics;
using Foundation;

namespace AppKit
{
    public class NSColor : NSObject
    {
        private NSColor(string name, CGColor color)
        {
            Name = name;
            CGColor = color;
        }

        public static NSColor TextBackground { get; } = new NSColor("textBackgroundColor", null);
        public static NSColor Text { get; } = new NSColor("textColor", null);

        public string Name { get; }
        public CGColor CGColor { get; }

        public static NSColor FromCGColor(CGColor color) => new NSColor(null, color);
    }
}
