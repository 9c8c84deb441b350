/*
 * Wraps a textarea or any input that is not a checkbox, radio, button, submit, reset, range or
 * hidden type. It raises an event when its text or placeholder attribute differs from the last
 * value seen.
 */
using System;
using AngleSharp.Html.Dom;

namespace Seldevel.ScriptedDOMPage
{
    /// <summary>
    /// A text input or a textarea.
    /// </summary>
    public class TextBoxControlHtmlElement : ControlHtmlElement
    {
        /// <summary>
        /// Last seen text and placeholder, compared on each update.
        /// </summary>
        private string text;
        private string placeholder;

        internal TextBoxControlHtmlElement(d.DomPageController page, IHtmlElement htmlElement, int tagIdent) : base(page, htmlElement, tagIdent)
        {
            text = Text;
            placeholder = Placeholder;
        }

        public event Action<TextBoxControlHtmlElement, string> TextChanged;
        public event Action<TextBoxControlHtmlElement, string> PlaceHolderChanged;

        public bool IsTextArea => HtmlElement is IHtmlTextAreaElement;
        public string InputType => IsTextArea ? ((IHtmlTextAreaElement)HtmlElement).Type : ((IHtmlInputElement)HtmlElement).Type;
        public string Placeholder => HtmlElement.GetAttribute("placeholder");

        public string Text
        {
            // Each access tests the element type, since one wrapper serves both textareas and
            // inputs.
            get => IsTextArea ? ((IHtmlTextAreaElement)HtmlElement).Value : ((IHtmlInputElement)HtmlElement).Value;
            set
            {
                if (IsTextArea)
                {
                    ((IHtmlTextAreaElement)HtmlElement).Value = value;
                }
                else
                {
                    ((IHtmlInputElement)HtmlElement).Value = value;
                }
                // Raises the DOM change event and updates the page, so TextChanged follows through
                // UpdateValue.
                Changed();
            }
        }

        internal override string State
        {
            get => Text;
            set => Text = value;
        }

        protected override void UpdateValue()
        {
            // Text is checked before the placeholder, so TextChanged fires first when both differ.
            if (Text != text)
            {
                text = Text;
                TextChanged?.Invoke(this, text);
            }
            if (Placeholder != placeholder)
            {
                placeholder = Placeholder;
                PlaceHolderChanged?.Invoke(this, placeholder);
            }
        }
    }
}
