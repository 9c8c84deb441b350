// Stands in for AppKit's NSSlider (macOS).
namespace AppKit
{
    public class NSSlider : NSControl
    {
        public double MinValue { get; set; }
        public double MaxValue { get; set; } = 1;
        public double AltIncrementValue { get; set; }
        public NSTickMarkPosition TickMarkPosition { get; set; }
    }
}
