/*
 * Wraps a checkbox input and raises IsCheckedStateChanged when the checked state in the DOM
 * differs from the last one seen.
 */
using System;
using AngleSharp.Html.Dom;

namespace Seldevel.ScriptedDOMPage
{
    /// <summary>
    /// A checkbox; the base of a radio.
    /// </summary>
    public class CheckableControlHtmlElement : ControlHtmlElement
    {
        /// <summary>
        /// The checked state as of the last comparison, first read in the constructor.
        /// </summary>
        private bool isChecked;

        internal CheckableControlHtmlElement(d.DomPageController page, IHtmlElement htmlElement, int tagIdent) : base(page, htmlElement, tagIdent)
        {
            isChecked = IsChecked;
        }

        public event Action<CheckableControlHtmlElement> IsCheckedStateChanged;

        public bool IsChecked
        {
            get => ((IHtmlInputElement)HtmlElement).IsChecked;
            set
            {
                ((IHtmlInputElement)HtmlElement).IsChecked = value;
                // Dispatches a change event and updates the page, so this element's own
                // IsCheckedStateChanged follows from UpdateValue.
                Changed();
            }
        }

        internal override string State
        {
            get => IsChecked.ToString();
            // Accepts only text that bool.Parse takes, such as "True" or "false"; any other text
            // throws.
            set => IsChecked = bool.Parse(value);
        }

        protected override void UpdateValue()
        {
            if (IsChecked != isChecked)
            {
                isChecked = IsChecked;
                IsCheckedStateChanged?.Invoke(this);
            }
        }
    }
}
