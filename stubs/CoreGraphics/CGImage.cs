// Stands in for CoreGraphics' CGImage (macOS): a decoded image of a given size.
namespace CoreGraphics
{
    public class CGImage
    {
        public CGImage(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; }
        public double Height { get; }
    }
}
