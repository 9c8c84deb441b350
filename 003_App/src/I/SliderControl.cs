/*
 * A slider that reports value changes and focus changes: A adds a handler to the action event that
 * passes the slider itself, and the IControlView members return the slider and store the focus
 * callbacks.
 */
using System;
using AppKit;
using App.HtmlView;

namespace I
{
    internal class SliderControl : NSSlider, IControlView
    {
        private Action<NSControl> focusGained;
        private Action<NSControl> focusLost;

        public void A(Action<NSControl> changed)
        {
            Activated += (sender, args) => changed(this);
        }

        /// <summary>
        /// Accepts focus every time.
        /// </summary>
        public override bool BecomeFirstResponder()
        {
            focusGained?.Invoke(this);
            return true;
        }

        public override bool ResignFirstResponder()
        {
            focusLost?.Invoke(this);
            return true;
        }

        NSControl IControlView.A() => this;

        void IControlView.B(Action<NSControl> focusGained) => this.focusGained = focusGained;

        void IControlView.A(Action<NSControl> focusLost) => this.focusLost = focusLost;
    }
}
