/*
 * Moves, resizes, enables or sets the tooltip of the native control behind an IControlView by
 * changing its frame or properties.
 */
using CoreGraphics;

namespace App.HtmlView
{
    internal static class ControlLayout
    {
        /// <summary>
        /// Replaces only the origin and keeps the current size.
        /// </summary>
        public static void A(IControlView view, double x, double y)
        {
            var control = view.A();
            control.Frame = new CGRect(new CGPoint(x, y), control.Frame.Size);
        }

        public static void a(IControlView view, double width, double height)
        {
            var control = view.A();
            control.Frame = new CGRect(control.Frame.Location, new CGSize(width, height));
        }

        /// <summary>
        /// Keeps the current width and changes only the height.
        /// </summary>
        public static void a(IControlView view, double height) => a(view, view.A().Frame.Width, height);

        public static void A(IControlView view, bool enabled) => view.A().Enabled = enabled;

        public static void A(IControlView view, string hint) => view.A().ToolTip = hint;
    }
}
