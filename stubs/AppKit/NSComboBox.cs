// Stands in for AppKit's NSComboBox (macOS): a list of items; selecting one shows its text and
// tells the selection change.
using System;
using System.Collections.Generic;
using Foundation;

namespace AppKit
{
    public class NSComboBox : NSTextField
    {
        private readonly List<NSObject> items = new List<NSObject>();

        public event EventHandler SelectionChanged;

        public int SelectedIndex { get; private set; } = -1;

        public void Add(NSObject item)
        {
            items.Add(item);
        }

        public void SelectItem(int index)
        {
            SelectedIndex = index;
            if (index >= 0)
            {
                StringValue = items[index].ToString();
            }
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
