/*
 * Hosts an HTML page in a 480 by 640 scroll view and checks the native controls built for its form
 * elements. One helper loads the markup and returns the host together with the document view's
 * subviews in order. The tests compare control types, layout and initial values; push native edits
 * and read them back through the page state; run page scripts from button clicks and watch the
 * controls follow; and call application functions from scripts, reading their effects from
 * recorded lists.
 */
using System;
using System.IO;
using System.Linq;
using App.HtmlView;
using AppKit;
using CoreGraphics;
using Xunit;

namespace Tests
{
    public class HtmlViewTests
    {
        // A page of eight form controls; their tag idents follow page order: 1 text, 2 textarea,
        // 3 checkbox, 4-5 radios, 6 button, 7 select, 8 range.
        private const string Page = @"<html><body>
<input type=""text"" value=""Seldevel"">
<textarea>First line</textarea>
<label><input type=""checkbox"" checked> Alerts</label>
<input type=""radio"" name=""mode"" checked><input type=""radio"" name=""mode"">
<button onclick=""document.querySelector('input').value = 'clicked'"">Set</button>
<select><option>1 s</option><option selected>10 s</option><option>1 min</option></select>
<input type=""range"" min=""0"" max=""10"" step=""2"" value=""4"">
</body></html>";

        /// <summary>
        /// The new window takes the scroll view as its content view and is not kept, and the cast
        /// expects every subview of the document view to be an NSControl, in the page order the
        /// tests index by.
        /// </summary>
        private static HtmlViewHost Show(string html, out NSControl[] controls)
        {
            var scrollView = new NSScrollView(new CGRect(new CGPoint(0, 0), new CGSize(480, 640)));
            new NSWindow { ContentView = scrollView };
            var host = new HtmlViewHost(scrollView, new ResourceLoader(Path.GetTempPath()), "");
            host.GetPage().Load(html);
            controls = scrollView.DocumentView.Subviews.Cast<NSControl>().ToArray();
            return host;
        }

        [Fact]
        public void PageShowsOneControlPerFormElementBelowTheOneBefore()
        {
            Show(Page, out var controls);

            // The two radios come out as separate controls, and the select becomes a PopUpSelect
            // that the tests address as an NSComboBox.
            Assert.Equal(new[] { "TextControl", "TextControl", "CheckBox", "RadioButton", "RadioButton", "PushButton", "PopUpSelect", "SliderControl" },
                controls.Select((control) => control.GetType().Name));
            // Each control's top must be at or below the bottom of the one before it, so the form
            // elements stack vertically in page order without overlapping.
            for (int i = 1; i < controls.Length; i++)
            {
                Assert.True(controls[i].Frame.Y >= controls[i - 1].Frame.Y + controls[i - 1].Frame.Height);
            }
            Assert.All(controls, (control) => Assert.True(control.Frame.Width > 0 && control.Frame.Height > 0));
            Assert.Equal("Seldevel", controls[0].StringValue);
            Assert.Equal("First line", controls[1].StringValue);
            Assert.Equal(NSCellStateValue.On, ((NSButton)controls[2]).State);
            Assert.Equal(NSCellStateValue.On, ((NSButton)controls[3]).State);
            Assert.Equal(NSCellStateValue.Off, ((NSButton)controls[4]).State);
            Assert.Equal("Set", ((NSButton)controls[5]).Title);
            // Index 1 is the option marked selected, "10 s".
            Assert.Equal(1, ((NSComboBox)controls[6]).SelectedIndex);
            var slider = (NSSlider)controls[7];
            // The range's step of 2 is expected as the slider's AltIncrementValue.
            Assert.Equal((4.0, 0.0, 10.0, 2.0), (slider.DoubleValue, slider.MinValue, slider.MaxValue, slider.AltIncrementValue));
        }

        [Fact]
        public void NativeChangesReachTheDom()
        {
            var host = Show(Page, out var controls);

            // Each value change is followed by PerformClick before the page state is read; the
            // select change is the exception and is made through SelectItem alone.
            controls[0].StringValue = "typed";
            controls[0].PerformClick(null);
            controls[4].PerformClick(null);
            ((NSComboBox)controls[6]).SelectItem(2);
            controls[7].DoubleValue = 8;
            controls[7].PerformClick(null);

            // Page state values are keyed by the tag idents listed above the Page constant, so 1
            // is the text input, 4 and 5 are the radios, 7 is the select and 8 is the range.
            var values = host.GetPageState().Values;
            Assert.Equal("typed", values[1]);
            // Clicking the second radio turns it on in the page and turns the first one off, both
            // in the page and as a native control; the two radios share the name "mode".
            Assert.Equal(("False", "True"), (values[4], values[5]));
            Assert.Equal(NSCellStateValue.Off, ((NSButton)controls[3]).State);
            // The select reports the chosen index as a string, here "2" for "1 min".
            Assert.Equal("2", values[7]);
            Assert.Equal("8", values[8]);
        }

        [Fact]
        public void PushButtonRunsItsScriptAndTheTextControlFollows()
        {
            Show(Page, out var controls);

            // The button's onclick sets the first input's value to "clicked" in the page, and the
            // text control must pick up that change without any native edit.
            controls[5].PerformClick(null);

            Assert.Equal("clicked", controls[0].StringValue);
        }

        [Fact]
        public void ScriptChangesReachTheControls()
        {
            // The controls here are the text input, the textarea, the disabled input and the
            // checkbox, in that order; the checkbox's onchange script edits and disables the text
            // input and removes the textarea.
            var host = Show(@"<input id=""t"" value=""a""><textarea id=""x""></textarea><input disabled>
<input type=""checkbox"" onchange=""var t = document.getElementById('t'); t.value = 'changed'; t.disabled = true; document.getElementById('x').remove()"">", out var controls);
            // The disabled attribute is applied when the control is built and affects only its own
            // element.
            Assert.False(controls[2].Enabled);
            Assert.True(controls[0].Enabled);

            // Clicking the checkbox fires its onchange, after which the text input's new value and
            // disabled state must show natively, and the textarea's control must be detached while
            // the others stay in place.
            controls[3].PerformClick(null);

            Assert.Equal("changed", controls[0].StringValue);
            Assert.False(controls[0].Enabled);
            Assert.Null(controls[1].Superview);
            Assert.NotNull(controls[0].Superview);
            // Calling Dispose a second time must not throw.
            host.Dispose();
            host.Dispose();
        }

        [Fact]
        public void PageScriptsReachTheApplication()
        {
            // Each button calls a function that the page exposes to scripts, and the fourth button
            // calls two of them in a single onclick.
            Show(@"<button onclick=""testSentinelConfig()"">S</button><button onclick=""testMagnetoConfig('magneto-7')"">M</button>
<button onclick=""openAutoSentinelLink()"">L</button><button onclick=""activateApplication(); showApplication()"">A</button>", out var controls);
            var pingService = f.AppServices.B();
            pingService.SentinelConfiguration = "sentinel-7";
            pingService.AutoSentinelConfigLink = "https://example.org/sentinel-7";
            // Activations are counted relative to the value before the clicks, since the
            // application object is shared by every test.
            int activations = NSApplication.SharedApplication.ActivationCount;

            controls[0].PerformClick(null);
            controls[1].PerformClick(null);
            controls[2].PerformClick(null);
            controls[3].PerformClick(null);

            Assert.Contains("sentinel-7", G.ConfigApplier.Applied);
            Assert.Contains("magneto-7", G.ConfigApplier.Applied);
            Assert.Contains("https://example.org/sentinel-7", f.BrowserLauncher.OpenedUrls);
            // The fourth button's two calls together add two activations.
            Assert.Equal(activations + 2, NSApplication.SharedApplication.ActivationCount);
        }

        [Fact]
        public void FailedConfigurationTestsGoToTheErrorReporter()
        {
            Show(@"<button onclick=""testSentinelConfig()"">S</button><button onclick=""testMagnetoConfig()"">M</button>", out var controls);
            // With the configuration cleared and no argument passed to the second function, both
            // configuration tests fail and apply nothing.
            f.AppServices.B().SentinelConfiguration = null;
            int applied = G.ConfigApplier.Applied.Count;
            var errors = new StringWriter();
            // Console.Error is process-wide, so the original writer is restored in finally even if
            // a click throws.
            var standardError = Console.Error;
            Console.SetError(errors);
            try
            {
                controls[0].PerformClick(null);
                controls[1].PerformClick(null);
            }
            finally
            {
                Console.SetError(standardError);
            }

            // Both failures are reported as text on standard error, and the applied list does not
            // grow.
            Assert.Contains("no Sentinel configuration", errors.ToString());
            Assert.Contains("no Magneto configuration", errors.ToString());
            Assert.Equal(applied, G.ConfigApplier.Applied.Count);
        }
    }
}
