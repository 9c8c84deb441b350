using System;
using System.Collections.Generic;
using System.Linq;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Html.Dom;
using CoreGraphics;
using LiteHtmlSharp;

namespace Seldevel.ScriptedDOMPage
{
    /// <summary>
    /// A form element of the page. After each script run the page controller has every element
    /// compare itself with the DOM, and the element raises an event for each thing that changed.
    /// </summary>
    public abstract class ControlHtmlElement
    {
        private Dictionary<string, string> attributes;
        private bool disabled;
        private bool focused;

        protected ControlHtmlElement(d.DomPageController page, IHtmlElement htmlElement, int tagIdent)
        {
            Page = page;
            HtmlElement = htmlElement;
            LiteHtmlTagIdent = tagIdent;
            // The renderer finds the element's box by this attribute.
            htmlElement.SetAttribute(Container.TagIdentAttribute, tagIdent.ToString());
            attributes = ReadAttributes();
            disabled = IsDisabled;
        }

        public event Action<ControlHtmlElement, CGPoint> RenderedPositionChanged;
        public event Action<ControlHtmlElement, LiteHtmlSize> SizeChanged;
        public event Action<ControlHtmlElement> GainedFocus;
        public event Action<ControlHtmlElement> IsDisabledStateChanged;
        public event Action<ControlHtmlElement> RemovedFromDom;
        public event Action<ControlHtmlElement, IHtmlElement, string> AttributeChanged;

        public int LiteHtmlTagIdent { get; }
        public IHtmlElement HtmlElement { get; }
        public Container LiteHtmlContainer => Page.a();
        public LiteHtmlSize Size { get; private set; }
        public bool IsDisabled => HtmlElement.HasAttribute("disabled");
        protected d.DomPageController Page { get; }

        // The value kept in a page state; null for an element that has none.
        internal virtual string State
        {
            get => null;
            set { }
        }

        public void Focus()
        {
            HtmlElement.DoFocus();
            Page.Update();
        }

        public void Blur()
        {
            HtmlElement.DoBlur();
            Page.Update();
        }

        // A value set from outside the page: its scripts hear of it as a change event, and the
        // controls follow the DOM.
        protected void Changed()
        {
            HtmlElement.Dispatch(new Event("change", true, false));
            Page.Update();
        }

        internal void Place(ElementInfo box)
        {
            Size = new LiteHtmlSize(box.Width, box.Height);
            RenderedPositionChanged?.Invoke(this, new CGPoint(box.PosX, box.PosY));
            SizeChanged?.Invoke(this, Size);
        }

        // Returns false once the element has left the document.
        internal bool Update()
        {
            if (!HtmlElement.IsConnected())
            {
                RemovedFromDom?.Invoke(this);
                return false;
            }
            if (disabled != IsDisabled)
            {
                disabled = IsDisabled;
                IsDisabledStateChanged?.Invoke(this);
            }
            var previous = attributes;
            attributes = ReadAttributes();
            foreach (var name in previous.Keys.Union(attributes.Keys).Where((name) => previous.GetValueOrDefault(name) != attributes.GetValueOrDefault(name)).ToList())
            {
                AttributeChanged?.Invoke(this, HtmlElement, name);
            }
            bool gained = !focused && HtmlElement.Owner.ActiveElement == HtmlElement;
            focused = HtmlElement.Owner.ActiveElement == HtmlElement;
            if (gained)
            {
                GainedFocus?.Invoke(this);
            }
            UpdateValue();
            return true;
        }

        protected abstract void UpdateValue();

        private Dictionary<string, string> ReadAttributes() => HtmlElement.Attributes.ToDictionary((attribute) => attribute.Name, (attribute) => attribute.Value);
    }
}
