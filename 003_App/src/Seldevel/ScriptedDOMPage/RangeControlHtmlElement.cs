/*
 * Wraps a range input, reading its bounds, step and value as invariant-culture numbers with
 * fallbacks. After each page update it raises one event for each of those four numbers that
 * differs from its last seen value.
 */
using System;
using System.Globalization;
using AngleSharp.Html.Dom;

namespace Seldevel.ScriptedDOMPage
{
    /// <summary>
    /// An input of type range. Missing bounds and step take HTML's defaults (0, 100, 1), and a
    /// missing value the middle of the range.
    /// </summary>
    public class RangeControlHtmlElement : ControlHtmlElement
    {
        /// <summary>
        /// Last seen numbers, read first in the constructor and then by UpdateValue.
        /// </summary>
        private double value;
        private double min;
        private double max;
        private double step;

        internal RangeControlHtmlElement(d.DomPageController page, IHtmlElement htmlElement, int tagIdent) : base(page, htmlElement, tagIdent)
        {
            value = Value;
            min = Min;
            max = Max;
            step = Step;
        }

        public event Action<RangeControlHtmlElement, double> ValueChanged;
        public event Action<RangeControlHtmlElement, double> MinChanged;
        public event Action<RangeControlHtmlElement, double> MaxChanged;
        public event Action<RangeControlHtmlElement, double> StepChanged;

        public double Min => Number(Input.Minimum, 0);
        public double Max => Number(Input.Maximum, 100);
        public double Step => Number(Input.Step, 1);

        public double Value
        {
            // Without a usable value the midpoint is taken: with min 10 and max 20 the value reads
            // as 15.
            get => Number(Input.Value, (Min + Max) / 2);
            set
            {
                Input.Value = value.ToString(CultureInfo.InvariantCulture);
                Changed();
            }
        }

        internal override string State
        {
            get => Value.ToString(CultureInfo.InvariantCulture);
            // Text that does not parse keeps the current value, which is still written back and
            // still dispatches a change event.
            set => Value = Number(value, Value);
        }

        private IHtmlInputElement Input => (IHtmlInputElement)HtmlElement;

        protected override void UpdateValue()
        {
            // Compared in this order, so ValueChanged fires before the bound and step events of
            // the same update.
            Compare(ref value, Value, ValueChanged);
            Compare(ref min, Min, MinChanged);
            Compare(ref max, Max, MaxChanged);
            Compare(ref step, Step, StepChanged);
        }

        private void Compare(ref double last, double now, Action<RangeControlHtmlElement, double> changed)
        {
            if (now != last)
            {
                last = now;
                changed?.Invoke(this, now);
            }
        }

        /// <summary>
        /// Parses with a dot as decimal point, so "2.5" gives 2.5, while "2,5" or an empty
        /// attribute gives the fallback.
        /// </summary>
        private static double Number(string text, double otherwise) => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number : otherwise;
    }
}
