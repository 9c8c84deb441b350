// Stands in for LiteHtmlSharp's Container (the LiteHtml renderer's document host). Elements that
// carry TagIdentAttribute are boxed by the layout and found by that number.
using System;
using System.Collections.Generic;
using LiteHtmlSharp.CoreGraphics;

namespace LiteHtmlSharp
{
    public class Container
    {
        public const string TagIdentAttribute = "data-litehtml-id";

        internal readonly Dictionary<int, ElementInfo> Boxes = new Dictionary<int, ElementInfo>();

        public event Action<LiteHtmlSize> DocumentSizeKnown;
        public event Action<string> AnchorClicked;
        public event Action<string> RenderHtmlRequested;

        public Func<string, string, string> ImportCssRequest { get; set; }
        public Func<string, ImageHolder> LoadImageCallback { get; set; }

        public void TriggerRenderHtmlRequested(string html)
        {
            RenderHtmlRequested?.Invoke(html);
        }

        public ElementInfo GetElementInfo(int tagIdent)
        {
            Boxes.TryGetValue(tagIdent, out ElementInfo info);
            return info;
        }

        internal void TriggerDocumentSizeKnown(LiteHtmlSize size)
        {
            DocumentSizeKnown?.Invoke(size);
        }
    }
}
