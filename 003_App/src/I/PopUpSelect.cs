/*
 * Shows a page select element as an NSComboBox. Options are kept as text/value pairs in the same
 * order as the combo box items, so an option's list index is also its item index when it is
 * selected. Edits are reported through Activated, and focus changes go to the callbacks that
 * IControlView installs.
 */
using System;
using System.Collections.Generic;
using Foundation;
using AppKit;
using App.HtmlView;

namespace I
{
    internal class PopUpSelect : NSComboBox, IControlView
    {
        private Action<NSControl> focusGained;
        private Action<NSControl> focusLost;

        private readonly List<(string Text, string Value)> options = new List<(string Text, string Value)>();

        // An option already in the list is not added again.
        public void A(string text, string value, bool selected)
        {
            var option = (text, value);
            // Tuple equality compares both text and value, so ("Red","r") and ("Red","x") become
            // two items, and repeating ("Red","r") with selected true still selects the existing
            // item.
            if (!options.Contains(option))
            {
                options.Add(option);
                Add(new NSString(text));
            }
            if (selected)
            {
                a(options.IndexOf(option));
            }
        }

        public void a(int index) => SelectItem(index);

        public void A(int index) => a(index);

        /// <summary>
        /// Each call subscribes another handler, and earlier handlers stay subscribed.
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
