// Stands in for AppKit's NSTextField (macOS).
namespace AppKit
{
    public class NSTextField : NSControl
    {
        public string PlaceholderString { get; set; }
        public bool DrawsBackground { get; set; }
        public NSColor BackgroundColor { get; set; }
        public NSColor TextColor { get; set; }
        public bool Editable { get; set; } = true;
        public bool UsesSingleLineMode { get; set; }
    }
}
