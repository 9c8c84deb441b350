// Stands in for AppKit's NSCellStateValue (macOS).
namespace AppKit
{
    public enum NSCellStateValue
    {
        Off,
        On
    }
}
