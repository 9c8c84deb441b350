// Stands in for CoreGraphics' CGRect (macOS), with only the members the HTML view calls.
namespace CoreGraphics
{
    public struct CGRect
    {
        public CGRect(CGPoint location, CGSize size)
        {
            Location = location;
            Size = size;
        }

        public CGPoint Location { get; set; }
        public CGSize Size { get; set; }
        public double X => Location.X;
        public double Y => Location.Y;
        public double Width => Size.Width;
        public double Height => Size.Height;
    }
}
