/*
 * A text field, single- or multi-line as chosen at construction, that reports edits through its
 * action event and focus changes through callbacks stored by the IControlView members.
 */
using System;
using AppKit;
using App.HtmlView;

namespace I
{
    internal class TextControl : NSTextField, IControlView
    {
        private Action<NSControl> focusGained;
        private Action<NSControl> focusLost;

        /// <summary>
        /// True keeps the field to one line; TextInput passes false.
        /// </summary>
        public TextControl(bool singleLine)
        {
            UsesSingleLineMode = singleLine;
        }

        /// <summary>
        /// Each call adds another handler, and none is ever removed.
        /// </summary>
        public void A(Action<NSControl> edited)
        {
            Activated += (sender, args) => edited(this);
        }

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
