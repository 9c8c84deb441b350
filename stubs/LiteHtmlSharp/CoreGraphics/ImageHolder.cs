// Stands in for LiteHtmlSharp.CoreGraphics' ImageHolder (the LiteHtml renderer): a loaded image.
namespace LiteHtmlSharp.CoreGraphics
{
    public class ImageHolder
    {
        public global::CoreGraphics.CGImage Image { get; set; }
        public global::CoreGraphics.CGSize Size { get; set; }
    }
}
