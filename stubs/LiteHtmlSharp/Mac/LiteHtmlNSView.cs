// Stands in for LiteHtmlSharp.Mac's LiteHtmlNSView (the LiteHtml renderer's view). It draws
// nothing and lays out in the plainest way: each image and each element that carries
// Container.TagIdentAttribute gets a row of its own, one below the other, across the view's
// width. Stylesheets and images are asked of the container's callbacks.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AppKit;
using global::CoreGraphics;
using LiteHtmlSharp.CoreGraphics;

namespace LiteHtmlSharp.Mac
{
    public class LiteHtmlNSView : NSView
    {
        private const double Margin = 8;
        private const double LineHeight = 22;

        public LiteHtmlNSView(CGRect frame, string masterCss) : base(frame)
        {
            LiteHtmlContainer = new CGContainer();
        }

        public CGContainer LiteHtmlContainer { get; }
        public CGRect Viewport { get; private set; }

        public void LoadHtml(string html)
        {
            LiteHtmlContainer.Boxes.Clear();
            double width = Frame.Width - 2 * Margin;
            double y = Margin;
            foreach (Match tag in Regex.Matches(html, @"<(\w+)((?:[^>""]|""[^""]*"")*)>"))
            {
                string name = tag.Groups[1].Value.ToLowerInvariant();
                var attributes = new Dictionary<string, string>();
                foreach (Match attribute in Regex.Matches(tag.Groups[2].Value, @"([\w-]+)=""([^""]*)"""))
                {
                    attributes[attribute.Groups[1].Value.ToLowerInvariant()] = attribute.Groups[2].Value;
                }
                double height;
                if (name == "link" && attributes.GetValueOrDefault("rel") == "stylesheet" && attributes.ContainsKey("href"))
                {
                    LiteHtmlContainer.ImportCssRequest(attributes["href"], "");
                    continue;
                }
                else if (name == "img" && attributes.ContainsKey("src"))
                {
                    height = LiteHtmlContainer.LoadImageCallback(attributes["src"]).Size.Height;
                }
                else if (attributes.ContainsKey(Container.TagIdentAttribute))
                {
                    height = name == "textarea" ? 3 * LineHeight : LineHeight;
                    LiteHtmlContainer.Boxes[int.Parse(attributes[Container.TagIdentAttribute])] = new ElementInfo(Margin, y, width, height);
                }
                else
                {
                    continue;
                }
                y += height + Margin;
            }
            LiteHtmlContainer.TriggerDocumentSizeKnown(new LiteHtmlSize(Frame.Width, y));
        }

        public void SetViewport(CGRect viewport)
        {
            Viewport = viewport;
        }
    }
}
