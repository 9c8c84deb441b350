/*
 * A text field that is always built in multi-line mode.
 */
namespace I
{
    internal class TextInput : TextControl
    {
        public TextInput() : base(false)
        {
        }
    }
}
