using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// The values of a page's form elements, by the renderer's tag ident, to be put back later.
    /// </summary>
    public class PageState
    {
        public Dictionary<int, string> Values { get; } = new Dictionary<int, string>();
    }
}
