/*
 * Takes the page path as the first argument and loads that file's HTML into an HtmlViewHost over a
 * 480x640 scroll view. It then writes one line for each control in the scroll view's document view
 * and disposes the host.
 */
using System;
using System.IO;
using AppKit;
using App.HtmlView;
using CoreGraphics;

namespace Example
{
    /// <summary>
    /// Does the macOS host's part for one page: a window with a scroll view, a ResourceLoader over
    /// the page's folder and the HtmlViewHost; then prints each native control the view made.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The path is required and is made absolute so its folder can root the ResourceLoader
            // for the page's relative resources.
            string path = Path.GetFullPath(args[0]);
            var scrollView = new NSScrollView(new CGRect(new CGPoint(0, 0), new CGSize(480, 640)));
            var window = new NSWindow { ContentView = scrollView };
            var host = new HtmlViewHost(scrollView, new ResourceLoader(Path.GetDirectoryName(path)), "");
            host.GetPage().Load(File.ReadAllText(path));
            foreach (NSControl control in scrollView.DocumentView.Subviews)
            {
                Console.WriteLine(Describe(control));
            }
            host.Dispose();
        }

        private static string Describe(NSControl control)
        {
            string kind = control.GetType().Name;
            string title = "";
            string value = null;
            // Cases are tested in order, so a PopUpSelect matches NSComboBox and a CheckBox
            // matches NSButton.
            switch (control)
            {
                case NSSlider slider:
                    value = $"{slider.DoubleValue} (range {slider.MinValue}..{slider.MaxValue}, step {slider.AltIncrementValue})";
                    break;
                case NSComboBox comboBox:
                    value = $"index {comboBox.SelectedIndex} \"{comboBox.StringValue}\"";
                    break;
                case NSButton button:
                    title = button.Title;
                    // Only a class named PushButton omits its state, so a CheckBox prints On or
                    // Off.
                    if (kind != "PushButton")
                    {
                        value = button.State.ToString();
                    }
                    break;
                default:
                    // Any other control prints its string value in quotes.
                    value = $"\"{control.StringValue}\"";
                    break;
            }
            // A null value, which only a push button leaves, adds no value part, as in: PushButton
            // at (10, 20) size 80x24 title "OK".
            return $"{kind} at ({control.Frame.X}, {control.Frame.Y}) size {control.Frame.Width}x{control.Frame.Height} title \"{title}\"" + (value == null ? "" : $" value {value}");
        }
    }
}
