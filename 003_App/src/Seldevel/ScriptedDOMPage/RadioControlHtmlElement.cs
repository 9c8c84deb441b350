/*
 * A radio input, checked like a checkbox; its group name is the input's name attribute, so inputs
 * that share a name form one group.
 */
using AngleSharp.Html.Dom;

namespace Seldevel.ScriptedDOMPage
{
    public class RadioControlHtmlElement : CheckableControlHtmlElement
    {
        internal RadioControlHtmlElement(d.DomPageController page, IHtmlElement htmlElement, int tagIdent) : base(page, htmlElement, tagIdent)
        {
        }

        public string GroupName => ((IHtmlInputElement)HtmlElement).Name;
    }
}
