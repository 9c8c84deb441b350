/*
 * Shows a page check box as a switch-style NSButton. It sets and reads the checked state through
 * On and Off, reports clicks through Activated, and calls the focus callbacks that IControlView
 * installs.
 */
using System;
using CoreGraphics;
using AppKit;
using App.HtmlView;

namespace I
{
    internal class CheckBox : NSButton, IControlView, IStyledControl
    {
        private Action<NSControl> focusGained;
        private Action<NSControl> focusLost;

        public CheckBox()
        {
            SetButtonType(NSButtonType.Switch);
        }

        public void A(bool isChecked) => State = isChecked ? NSCellStateValue.On : NSCellStateValue.Off;

        public bool a() => State == NSCellStateValue.On;

        /// <summary>
        /// Each call subscribes another handler, and earlier handlers stay subscribed.
        /// </summary>
        public void A(Action<NSControl> clicked)
        {
            Activated += (sender, args) => clicked(this);
        }

        void IStyledControl.A(CGColor color) => ContentTintColor = NSColor.FromCGColor(color);

        /// <summary>
        /// The control always accepts focus and tells the registered listener, if there is one,
        /// before returning.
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
