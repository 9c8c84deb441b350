// Stands in for CoreGraphics' CGColor (macOS): an RGBA colour.
namespace CoreGraphics
{
    public class CGColor
    {
        public CGColor(double red, double green, double blue, double alpha)
        {
            Red = red;
            Green = green;
            Blue = blue;
            Alpha = alpha;
        }

        public double Red { get; }
        public double Green { get; }
        public double Blue { get; }
        public double Alpha { get; }
    }
}
