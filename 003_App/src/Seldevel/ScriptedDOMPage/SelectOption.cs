/*
 * An option's text, value and selected flag as read from the DOM when GetOptions builds its list.
 */
namespace Seldevel.ScriptedDOMPage
{
    public class SelectOption
    {
        public SelectOption(string text, string value, bool selected)
        {
            Text = text;
            Value = value;
            Selected = selected;
        }

        public string Text { get; }
        public string Value { get; }
        public bool Selected { get; }
    }
}
