// Stands in for AppKit's NSButtonType (macOS).
namespace AppKit
{
    public enum NSButtonType
    {
        MomentaryPushIn,
        Switch,
        Radio
    }
}
