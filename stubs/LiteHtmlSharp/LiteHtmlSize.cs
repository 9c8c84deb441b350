// Stands in for LiteHtmlSharp's LiteHtmlSize (the LiteHtml renderer).
namespace LiteHtmlSharp
{
    public struct LiteHtmlSize
    {
        public LiteHtmlSize(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }
        public double Height { get; set; }
    }
}
