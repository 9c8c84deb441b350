/*
 * Hosts an HTML page rendered by LiteHtml inside an AppKit scroll view, and lays native AppKit
 * controls over the page's form elements. The constructor creates the LiteHtmlNSView and wires its
 * container's stylesheet, image, size, anchor and render callbacks. It makes that view the scroll
 * view's document view and watches bounds and frame notifications so the viewport follows
 * scrolling and resizing. A page controller is built on the same container and is handed
 * delegates, among them CreateControl. CreateControl picks one native control per element type,
 * and BindControl keeps that control and its element in step in both directions. Dispose removes
 * the two notification observers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AngleSharp.Html.Dom;
using CoreGraphics;
using AppKit;
using Foundation;
using LiteHtmlSharp;
using LiteHtmlSharp.Mac;
using LiteHtmlSharp.CoreGraphics;
using Seldevel.ScriptedDOMPage;
using App.Resources;

namespace App.HtmlView
{
    public class HtmlViewHost : B.ViewBase, IDisposable
    {
        private d.DomPageController page;
        private LiteHtmlNSView htmlView;
        private NSScrollView scrollView;
        private RadioGroupManager radioGroups;
        private ResourceLoader resources;
        private NSObject boundsObserver;
        private NSObject frameObserver;
        /// <summary>
        /// Set on the first Dispose call so that later calls do nothing.
        /// </summary>
        private Boolean disposed;
        /// <summary>
        /// These three maps are filled together in BindControl, keyed by the element's LiteHtml tag
        /// ident, by the native view and by the element. RemovedFromDom removes only the viewsByTag
        /// entry.
        /// </summary>
        private Dictionary<Int32, IControlView> viewsByTag = new Dictionary<Int32, IControlView>();
        private Dictionary<IControlView, ControlHtmlElement> elementsByView = new Dictionary<IControlView, ControlHtmlElement>();
        private Dictionary<ControlHtmlElement, IControlView> viewsByElement = new Dictionary<ControlHtmlElement, IControlView>();
        
        public B.BoolFunc GetPageCallback() => page.b();
        public void SetPageCallback(B.BoolFunc callback) => page.A(callback);
        public d.DomPageController GetPage() => page;
        public Boolean IsSettingsEnabled() => h.SettingsStore.a();

        /// <summary>
        /// The html view is created before the page controller because the controller is built on
        /// htmlView.LiteHtmlContainer. Its first frame is the scroll view's ContentSize at origin
        /// zero.
        /// </summary>
        public HtmlViewHost(NSScrollView scrollView, ResourceLoader resources, String masterCss)
        {
            this.resources = resources;
            this.scrollView = scrollView;
            htmlView = new LiteHtmlNSView(new CGRect(new CGPoint(0f, 0f), scrollView.ContentSize), masterCss);
            htmlView.LiteHtmlContainer.ImportCssRequest = ImportCss;
            htmlView.LiteHtmlContainer.LoadImageCallback = LoadImage;
            htmlView.LiteHtmlContainer.DocumentSizeKnown += HandleDocumentSizeKnown;
            htmlView.LiteHtmlContainer.AnchorClicked += HandleAnchorClicked;
            htmlView.LiteHtmlContainer.RenderHtmlRequested += RenderHtml;
            this.scrollView.DocumentView = htmlView;
            this.scrollView.AutohidesScrollers = true;
            this.scrollView.HasHorizontalScroller = true;
            this.scrollView.HasVerticalScroller = true;
            // AppKit posts BoundsChangedNotification for the clip view only while this flag is
            // true, so without it scrolling would not reach HandleBoundsChanged.
            this.scrollView.ContentView.PostsBoundsChangedNotifications = true;
            // Scrolling moves the content view's bounds origin. Resizing the scroll view changes
            // its frame, so each observer is filtered to the object whose change matters.
            boundsObserver = NSNotificationCenter.DefaultCenter.AddObserver(NSView.BoundsChangedNotification, HandleBoundsChanged, this.scrollView.ContentView);
            frameObserver = NSNotificationCenter.DefaultCenter.AddObserver(NSView.FrameChangedNotification, HandleFrameChanged, this.scrollView);
            // The controller receives the LiteHtml container, an invoker wrapping the app's
            // InvokeOnMainThread, and an empty type array.
            page = new d.DomPageController(htmlView.LiteHtmlContainer, new B.MainThreadInvoker(global::f.AppServices.A().InvokeOnMainThread), new Type[0]);
            page.A(IsSettingsEnabled);
            page.A(CreateControl);
            page.A(() => global::f.AppServices.A(null));
            page.B(TestMagnetoConfig);
            page.B(TestSentinelConfig);
            page.pu += ActivateApplication;
            page.pV += ActivateApplication;
            page.pS += OpenAutoSentinelLink;
            radioGroups = new RadioGroupManager();
        }

        private void ActivateApplication() => global::f.AppServices.A().w();

        /// <summary>
        /// Because the method is async void, an exception cannot reach the caller. Every failure in
        /// the awaited test or in applying its result is therefore caught here and handed to
        /// ErrorReporter.
        /// </summary>
        private async void TestMagnetoConfig(String config)
        {
            try
            {
                String result = await global::f.AppServices.B().TestMagnetoConfiguration(config);
                global::G.ConfigApplier.A(result);
            }
            catch (Exception ex)
            {
                ErrorReporter.b().b(ex);
            }
        }
        /// <summary>
        /// Works like TestMagnetoConfig, but takes no argument and its result goes to the same
        /// ConfigApplier call.
        /// </summary>
        private async void TestSentinelConfig()
        {
            try
            {
                String result = await global::f.AppServices.B().TestSentinelConfiguration();
                global::G.ConfigApplier.A(result);
            }
            catch (Exception ex)
            {
                ErrorReporter.b().b(ex);
            }
        }
        private async void OpenAutoSentinelLink()
        {
            try
            {
                String link = await global::f.AppServices.B().GetAutoSentinelConfigLink();
                // The link from the first await is passed to H.SentinelClient.A together with
                // three LookupTable values. The browser is launched only when the returned
                // object's A() is true.
                var lookup = await H.SentinelClient.A(LookupTable.gs(), LookupTable.gT(), LookupTable.K(), null, link);
                if (lookup.A())
                {
                    global::f.BrowserLauncher.A(link);
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.b().b(ex);
            }
        }
        public void FocusFirstSubview()
        {
            // Subviews are searched in the order BindControl added them. The first one whose
            // AcceptsFirstResponder is true gets focus, and if none qualifies nothing happens.
            NSView focusView = htmlView.Subviews.FirstOrDefault((view) => view.AcceptsFirstResponder());
            if (focusView != null)
            {
                // The one-millisecond timer runs BecomeFirstResponder on a later run-loop pass
                // instead of during the current call.
                NSTimer.CreateScheduledTimer(TimeSpan.FromMilliseconds(1), (timer) => focusView.BecomeFirstResponder());
            }
        }

        public A.PageState GetPageState() => page.A();
        public void SetPageState(A.PageState state) => page.A(state);
        public LiteHtmlSharp.Container GetContainer() => page.a();
        public void Refresh() => page.B();
        public void ApplyStylesheet(String css) => page.A(css);

        private void RenderHtml(String html)
        {
            htmlView.LoadHtml(html);
        }

        private void HandleDocumentSizeKnown(LiteHtmlSize size)
        {
            // The width follows the visible content width, so layout wraps to the window. The
            // height comes from the laid-out document, so the scroll view can scroll vertically
            // over the whole page.
            htmlView.SetFrameSize(new CGSize((double)scrollView.ContentView.Bounds.Width, size.Height));
            // The viewport is the visible rectangle: its origin is the clip view's bounds origin
            // (the scroll offset) and its size is the clip view's frame. For example, scrolling
            // down 200 points with a 600-point-high frame gives a rect at y = 200, height 600.
            htmlView.SetViewport(new CGRect(scrollView.ContentView.Bounds.Location, scrollView.ContentView.Frame.Size));
            page.c();
        }

        private void HandleFrameChanged(NSNotification notification)
        {
            // Uses the same viewport computation as HandleDocumentSizeKnown, here after the scroll
            // view is resized.
            htmlView.SetViewport(new CGRect(scrollView.ContentView.Bounds.Location, scrollView.ContentView.Frame.Size));
        }

        private void HandleBoundsChanged(NSNotification notification)
        {
            // Runs on every scroll step, so the viewport origin tracks the new bounds origin.
            htmlView.SetViewport(new CGRect(scrollView.ContentView.Bounds.Location, scrollView.ContentView.Frame.Size));
        }

        private void HandleAnchorClicked(String url)
        {
            // Only URLs that begin with the LookupTable.Bg() prefix, compared case-insensitively,
            // are opened through NSWorkspace. Any other URL is ignored.
            if (url.StartsWith(LookupTable.Bg(), StringComparison.OrdinalIgnoreCase))
            {
                NSWorkspace.SharedWorkspace.OpenUrl(new NSUrl(url));
            }
        }

        private ImageHolder LoadImage(String path)
        {
            // The using declaration keeps the stream open until the method returns, after
            // NSData.FromStream has read it.
            using var stream = resources.B(path);
            var image = new NSImage(NSData.FromStream(stream));
            var rect = new CGRect(new CGPoint(0f, 0f), image.Size);
            // The rect covers the whole image at its point size, so the CGImage is taken from the
            // full image.
            var cgImage = image.AsCGImage(ref rect, null, null);
            return new ImageHolder { Image = cgImage, Size = image.Size };
        }

        /// <summary>
        /// The type tests run in order and the first match wins, so RadioControlHtmlElement is
        /// tried before the more general CheckableControlHtmlElement. An element matching none of
        /// the six gets no native view.
        /// </summary>
        private void CreateControl(ControlHtmlElement element)
        {
            if (element is TextBoxControlHtmlElement)
            {
                CreateTextBox(element as TextBoxControlHtmlElement);
            }
            else if (element is RadioControlHtmlElement)
            {
                CreateRadio(element as RadioControlHtmlElement);
            }
            else if (element is CheckableControlHtmlElement)
            {
                CreateCheckBox(element as CheckableControlHtmlElement);
            }
            else if (element is ButtonControlHtmlElement)
            {
                CreateButton(element as ButtonControlHtmlElement);
            }
            else if (element is SelectControlHtmlElement)
            {
                CreateSelect(element as SelectControlHtmlElement);
            }
            else if (element is RangeControlHtmlElement)
            {
                CreateRange(element as RangeControlHtmlElement);
            }
        }

        private void BindControl(IControlView view, ControlHtmlElement element)
        {
            // The maps are filled before any handler is attached, so RemovedFromDom can find the
            // view through viewsByElement.
            viewsByTag[element.LiteHtmlTagIdent] = view;
            elementsByView[view] = element;
            viewsByElement[element] = view;
            htmlView.AddSubview(view.A());
            // Each binding has its own isFocusing flag. While a focus that started in the native
            // view is pushed into element.Focus(), the flag stops the GainedFocus handler from
            // calling MakeFirstResponder back on the same view.
            Boolean isFocusing = false;
            element.RenderedPositionChanged += (sender, position) =>
            {
                ControlLayout.A(view, position.X, position.Y);
            };
            element.SizeChanged += (sender, size) =>
            {
                // A positive width sets both dimensions. Otherwise only the height is passed on,
                // through the single-argument overload.
                if (size.Width > 0)
                {
                    ControlLayout.a(view, size.Width, size.Height);
                }
                else
                {
                    ControlLayout.a(view, size.Height);
                }
            };
            element.GainedFocus += (sender) =>
            {
                if (!isFocusing)
                {
                    view.A().Window.MakeFirstResponder(view.A());
                }
            };
            element.IsDisabledStateChanged += (sender) =>
            {
                view.A().Enabled = !sender.IsDisabled;
            };
            element.RemovedFromDom += (sender) =>
            {
                // The removed view is looked up by the sender element, detached from the html
                // view, and its tag entry is dropped.
                if (viewsByElement.TryGetValue(sender, out var removedView))
                {
                    removedView.A().RemoveFromSuperview();
                    viewsByTag.Remove(element.LiteHtmlTagIdent);
                }
                else
                {
                    throw new Exception(LookupTable.gt());
                }
            };
            // A callback registered with view.B sets isFocusing around element.Focus(). The
            // finally block clears the flag even if Focus throws.
            view.B((control) =>
            {
                isFocusing = true;
                try
                {
                    element.Focus();
                }
                finally
                {
                    isFocusing = false;
                }
            });
            view.A((control) =>
            {
                element.Blur();
            });
            // The element events fire only on later changes, so the current size, enabled state
            // and title are applied here once. An empty or missing title becomes null.
            ControlLayout.a(view, element.Size.Width, element.Size.Height);
            ControlLayout.A(view, !element.IsDisabled);
            ControlLayout.A(view, String.IsNullOrEmpty(element.HtmlElement.Title) ? null : element.HtmlElement.Title);
            element.AttributeChanged += (sender, htmlElement, attribute) =>
            {
                // Only a change to the attribute named by LookupTable.gU() refreshes the title.
                // Every other attribute change is ignored here.
                if (attribute == LookupTable.gU())
                {
                    ControlLayout.A(view, String.IsNullOrEmpty(htmlElement.Title) ? null : htmlElement.Title);
                }
            };
        }

        private void CreateTextBox(TextBoxControlHtmlElement element)
        {
            // When InputType equals LookupTable.ce(), an I.TextInput is used. Every other text
            // element gets an I.TextControl, built with the opposite of IsTextArea.
            if (element.InputType == LookupTable.ce())
            {
                var input = new I.TextInput();
                BindControl(input, element);
                element.TextChanged += (sender, text) =>
                {
                    // Writing only when the text differs means the value the input itself just
                    // sent to element.Text is not written back into the input.
                    if (input.StringValue != text)
                    {
                        input.StringValue = text ?? "";
                    }
                };
                // Edits in the input flow into element.Text. Together with the comparison above,
                // this keeps the two sides from repeatedly reassigning the same text.
                input.A((args) =>
                {
                    element.Text = input.StringValue;
                });
            }
            else
            {
                var textControl = new I.TextControl(!element.IsTextArea);
                BindControl(textControl, element);
                element.TextChanged += (sender, text) =>
                {
                    textControl.StringValue = text ?? "";
                };
                element.PlaceHolderChanged += (sender, placeholder) =>
                {
                    textControl.PlaceholderString = placeholder ?? "";
                };
                textControl.A((args) =>
                {
                    element.Text = textControl.StringValue;
                });
                // Drawing settings are set explicitly with the system text colours, so the field
                // draws its own background over the rendered page.
                textControl.DrawsBackground = true;
                textControl.AlphaValue = 1.0f;
                textControl.BackgroundColor = NSColor.TextBackground;
                textControl.TextColor = NSColor.Text;
                // The initial text and placeholder are read after the handlers are attached, with
                // null shown as an empty string.
                textControl.StringValue = element.Text ?? "";
                textControl.PlaceholderString = element.Placeholder ?? "";
            }
        }

        private void CreateRadio(RadioControlHtmlElement element)
        {
            // The element's group name is passed to the radio button. The button is then
            // registered with radioGroups after its handlers are set.
            var radio = new I.RadioButton(element.GroupName);
            BindControl(radio, element);
            element.IsCheckedStateChanged += (sender) =>
            {
                radio.A(sender.IsChecked);
            };
            radio.A((control) =>
            {
                element.IsChecked = radio.B();
            });
            radioGroups.A(radio);
            radio.A(element.IsChecked);
            radio.Title = (String)element.HtmlElement.GetAttribute(LookupTable.cF());
            element.AttributeChanged += (sender, htmlElement, attribute) =>
            {
                // A change to the LookupTable.gu() attribute re-reads the label from the
                // LookupTable.cF() attribute. A change to LookupTable.gV() copies the DOM input's
                // IsChecked into the element.
                if (attribute == LookupTable.gu())
                {
                    radio.Title = (String)htmlElement.GetAttribute(LookupTable.cF());
                }
                else if (attribute == LookupTable.gV())
                {
                    element.IsChecked = ((IHtmlInputElement)htmlElement).IsChecked;
                }
            };
            // Only radio buttons and check boxes take the container's default font and colour.
            ApplyStyle(element, radio);
        }

        private void CreateCheckBox(CheckableControlHtmlElement element)
        {
            var checkBox = new I.CheckBox();
            BindControl(checkBox, element);
            element.IsCheckedStateChanged += (sender) =>
            {
                checkBox.A(sender.IsChecked);
            };
            checkBox.A((control) =>
            {
                element.IsChecked = checkBox.a();
            });
            checkBox.A(element.IsChecked);
            // A missing label attribute becomes an empty title at creation. Later changes assign
            // the attribute value as it is.
            var title = (String)element.HtmlElement.GetAttribute(LookupTable.cF()) ?? "";
            checkBox.Title = title;
            element.AttributeChanged += (sender, htmlElement, attribute) =>
            {
                if (attribute == LookupTable.gu())
                {
                    checkBox.Title = (String)htmlElement.GetAttribute(LookupTable.cF());
                }
            };
            ApplyStyle(element, checkBox);
        }

        private void CreateButton(ButtonControlHtmlElement element)
        {
            var button = new I.PushButton();
            BindControl(button, element);
            // The button's title mirrors the element's Value, both here and initially below. A
            // press is forwarded as element.Click().
            element.ValueChanged += (sender, value) =>
            {
                button.Title = value;
            };
            button.A((control) =>
            {
                element.Click();
            });
            button.Title = element.Value;
        }

        private void CreateSelect(SelectControlHtmlElement element)
        {
            var popUp = new I.PopUpSelect();
            BindControl(popUp, element);
            // refreshOptions adds each option's text, value and selected flag in list order, then
            // sets the selected index and editability. It runs at creation only when OptionCount
            // is above zero, and again on each OptionsChanged.
            Action refreshOptions = () =>
            {
                List<SelectOption> options = element.GetOptions();
                foreach (var option in options)
                {
                    popUp.A(option.Text, option.Value, option.Selected);
                }
                popUp.a(element.SelectedOptionIndex);
                popUp.Editable = element.IsEditable;
            };
            element.OptionsChanged += (sender) =>
            {
                refreshOptions();
            };
            element.SelectedIndexChanged += (sender) =>
            {
                popUp.A(element.SelectedOptionIndex);
            };
            if (element.OptionCount > 0)
            {
                refreshOptions();
            }
            // A user selection writes the pop-up's index into the element. For an editable select,
            // the shown string is also copied into element.Text.
            popUp.SelectionChanged += (sender, args) =>
            {
                element.SelectedOptionIndex = (Int32)popUp.SelectedIndex;
                if (element.IsEditable)
                {
                    element.Text = popUp.StringValue;
                }
            };
            popUp.A((control) =>
            {
                element.Text = popUp.StringValue;
            });
            element.TextChanged += (sender, text) =>
            {
                popUp.StringValue = text ?? "";
            };
            // The index, editability and text are applied even when there are no options, so an
            // empty select still shows element.Text.
            popUp.a(element.SelectedOptionIndex);
            popUp.Editable = element.IsEditable;
            popUp.StringValue = element.Text ?? "";
        }

        private void CreateRange(RangeControlHtmlElement element)
        {
            var slider = new I.SliderControl();
            BindControl(slider, element);
            element.ValueChanged += (sender, value) =>
            {
                slider.DoubleValue = value;
            };
            element.MinChanged += (sender, value) =>
            {
                slider.MinValue = value;
            };
            element.MaxChanged += (sender, value) =>
            {
                slider.MaxValue = value;
            };
            element.StepChanged += (sender, value) =>
            {
                slider.AltIncrementValue = value;
            };

            // In AppKit the slider's value is kept within MinValue..MaxValue, so the range is set
            // before DoubleValue. For example, with a default range of 0..1 and a value of 50,
            // setting the value first would give 1 instead of 50.
            slider.MinValue = element.Min;
            slider.MaxValue = element.Max;
            // The element's step is mapped to AltIncrementValue, the increment the slider uses
            // when Option is held.
            slider.AltIncrementValue = element.Step;
            slider.DoubleValue = element.Value;
            slider.TickMarkPosition = NSTickMarkPosition.Below;
            slider.A((control) =>
            {
                // The slider's value goes back to the element as FloatValue. The ValueChanged
                // handler above covers the other direction.
                element.Value = slider.FloatValue;
            });
        }

        private void ApplyStyle(ControlHtmlElement element, IStyledControl control)
        {
            // The control takes its font name, size and colour from the container's defaults
            // rather than from the element's own CSS.
            var container = ((CGContainer)element.LiteHtmlContainer);
            var fontSize = container.DefaultFontSize;
            var fontName = container.DefaultFontName;
            var fontColor = container.DefaultFontColor;
            ((NSControl)control).Font = NSFont.FromFontName(fontName, fontSize);
            control.A(fontColor);
        }

        /// <summary>
        /// Only the two notification observers are removed. The html view, the controls and the
        /// page controller are left as they are.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
                NSNotificationCenter.DefaultCenter.RemoveObserver(frameObserver);
                NSNotificationCenter.DefaultCenter.RemoveObserver(boundsObserver);
            }
        }

        /// <summary>
        /// Only url is passed to resources.a. The baseUrl argument is not used.
        /// </summary>
        private String ImportCss(String url, String baseUrl)
        {
            return resources.a(url);
        }

        private String LoadResourceText(String path)
        {
            return resources.a(path);
        }
    }
}
