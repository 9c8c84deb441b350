// Stands in for LiteHtmlSharp.CoreGraphics' CGContainer (the LiteHtml renderer's CoreGraphics
// container), with its default font.
using global::CoreGraphics;

namespace LiteHtmlSharp.CoreGraphics
{
    public class CGContainer : Container
    {
        public double DefaultFontSize { get; set; } = 12;
        public string DefaultFontName { get; set; } = "Helvetica";
        public CGColor DefaultFontColor { get; set; } = new CGColor(0, 0, 0, 1);
    }
}
