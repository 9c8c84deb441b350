/*
 * Wraps a select element and, after each page update, compares its options, selected index and
 * selected text with a snapshot, raising one event for each that changed. The setters write the
 * selection into the DOM and go through Changed, which dispatches a change event and updates the
 * page. Those events therefore come from the same comparison.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AngleSharp.Html.Dom;

namespace Seldevel.ScriptedDOMPage
{
    /// <summary>
    /// A select. Its text is the selected option's text; it is editable when the page makes it
    /// content-editable.
    /// </summary>
    public class SelectControlHtmlElement : ControlHtmlElement
    {
        /// <summary>
        /// Snapshot of the options as one string, with the selected index and text; Record fills
        /// all three.
        /// </summary>
        private string options;
        private int selectedIndex;
        private string text;

        internal SelectControlHtmlElement(d.DomPageController page, IHtmlElement htmlElement, int tagIdent) : base(page, htmlElement, tagIdent)
        {
            Record();
        }

        public event Action<SelectControlHtmlElement> OptionsChanged;
        public event Action<SelectControlHtmlElement> SelectedIndexChanged;
        public event Action<SelectControlHtmlElement, string> TextChanged;

        public bool IsEditable => HtmlElement.IsContentEditable;
        public int OptionCount => Select.Length;

        public int SelectedOptionIndex
        {
            get => Select.SelectedIndex;
            set
            {
                // The native list echoes the index it was given; an unchanged index is no change.
                if (value != Select.SelectedIndex)
                {
                    Select.Options.SelectedIndex = value;
                    Changed();
                }
            }
        }

        // Setting the text selects the first option with that text, if there is one.
        public string Text
        {
            // With nothing selected the index is -1 and the text is empty.
            get => Select.SelectedIndex >= 0 ? Select.Options[Select.SelectedIndex].Text : "";
            set
            {
                // Options are matched by exact text, so a value absent from the list changes
                // nothing and fires no event.
                int index = GetOptions().FindIndex((option) => option.Text == value);
                if (index >= 0)
                {
                    SelectedOptionIndex = index;
                }
            }
        }

        internal override string State
        {
            get => SelectedOptionIndex.ToString(CultureInfo.InvariantCulture);
            // The state is the index as invariant digits, so "2" selects the third option.
            set => SelectedOptionIndex = int.Parse(value, CultureInfo.InvariantCulture);
        }

        private IHtmlSelectElement Select => (IHtmlSelectElement)HtmlElement;

        public List<SelectOption> GetOptions() => Select.Options.Select((option) => new SelectOption(option.Text, option.Value, option.IsSelected)).ToList();

        protected override void UpdateValue()
        {
            string previousOptions = options;
            int previousIndex = selectedIndex;
            string previousText = text;
            Record();
            if (options != previousOptions)
            {
                OptionsChanged?.Invoke(this);
            }
            if (selectedIndex != previousIndex)
            {
                SelectedIndexChanged?.Invoke(this);
            }
            if (text != previousText)
            {
                TextChanged?.Invoke(this, text);
            }
        }

        private void Record()
        {
            // Options A with value a and B with value b give A, tab, a, newline, B, tab, b; a
            // change to any text, value, count or order alters the string.
            options = string.Join("\n", GetOptions().Select((option) => option.Text + "\t" + option.Value));
            selectedIndex = SelectedOptionIndex;
            text = Text;
        }
    }
}
