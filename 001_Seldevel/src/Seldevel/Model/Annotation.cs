using System;

namespace Seldevel.Model
{
    /// <summary>
    /// A comment at a point on the timeline.
    /// </summary>
    public class Annotation
    {
        public Annotation(DateTime time, string text)
        {
            Time = time;
            Text = text;
        }

        public DateTime Time { get; }

        public string Text { get; }
    }
}
