// Stands in for AppKit's NSTickMarkPosition (macOS).
namespace AppKit
{
    public enum NSTickMarkPosition
    {
        Below,
        Above
    }
}
