using System;
using AngleSharp.Html.Dom;

namespace Seldevel.ScriptedDOMPage
{
    /// <summary>
    /// A button element, or an input of type button, submit or reset.
    /// </summary>
    public class ButtonControlHtmlElement : ControlHtmlElement
    {
        private string value;

        internal ButtonControlHtmlElement(d.DomPageController page, IHtmlElement htmlElement, int tagIdent) : base(page, htmlElement, tagIdent)
        {
            value = Value;
        }

        public event Action<ButtonControlHtmlElement, string> ValueChanged;

        public string Value => HtmlElement is IHtmlInputElement input ? input.Value : HtmlElement.TextContent.Trim();

        // Runs the page's click handlers.
        public void Click()
        {
            HtmlElement.DoClick();
            Page.Update();
        }

        protected override void UpdateValue()
        {
            if (Value != value)
            {
                value = Value;
                ValueChanged?.Invoke(this, value);
            }
        }
    }
}
