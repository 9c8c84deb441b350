using CoreGraphics;

namespace App.HtmlView
{
    /// <summary>
    /// A control whose title takes the page's font colour.
    /// </summary>
    internal interface IStyledControl
    {
        void A(CGColor color);
    }
}
