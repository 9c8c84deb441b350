/*
 * Loads an HTML page, runs its scripts, wraps each form element in a ControlHtmlElement and asks
 * the container to render the document. The create-control callback must be set before Load, which
 * calls it for each wrapped element; the external object provider is called when the script engine
 * is built. After scripts run, Update has each element compare itself with the DOM and drops those
 * no longer in the document. c places every element from its rendered box, and A() and
 * A(PageState) save and restore element values by tag ident.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Js;
using Jint;
using Jint.Runtime.Interop;
using LiteHtmlSharp;
using Seldevel.ScriptedDOMPage;

namespace d
{
    /// <summary>
    /// A scripted HTML page: AngleSharp parses it and AngleSharp.Js runs its scripts. Each form
    /// element is wrapped and handed to the view, and the document is rendered through the
    /// container. The page's scripts reach the view through the global functions testMagnetoConfig,
    /// testSentinelConfig, activateApplication, showApplication, openAutoSentinelLink and
    /// isSettingsEnabled, and the object named external.
    /// </summary>
    public class DomPageController
    {
        private readonly Container container;
        private readonly global::B.MainThreadInvoker invoke;
        private readonly Type[] scriptTypes;
        /// <summary>
        /// Wrapped elements in document order; Update removes those that have left the document.
        /// </summary>
        private readonly List<ControlHtmlElement> elements = new List<ControlHtmlElement>();
        private global::B.BoolFunc settingsEnabled;
        private Action<ControlHtmlElement> createControl;
        private Func<object> scriptObject;
        private Action<string> testMagneto;
        private Action testSentinel;
        private IDocument document;
        /// <summary>
        /// Incremented for every matched element, hidden ones included, so a skipped element leaves
        /// a gap in the numbering.
        /// </summary>
        private int lastTagIdent;

        public DomPageController(Container c, global::B.MainThreadInvoker inv, Type[] scriptTypes)
        {
            container = c;
            invoke = inv;
            this.scriptTypes = scriptTypes;
        }

        public event Action pu;
        public event Action pV;
        public event Action pS;

        public global::B.BoolFunc b() => settingsEnabled;

        public void A(global::B.BoolFunc f) => settingsEnabled = f;

        public void A(Action<ControlHtmlElement> create) => createControl = create;

        public void A(Func<object> provider) => scriptObject = provider;

        public void B(Action<string> magneto) => testMagneto = magneto;

        public void B(Action sentinel) => testSentinel = sentinel;

        public Container a() => container;

        /// <summary>
        /// Parses the page and runs its scripts, hands each form element to the view and renders.
        /// </summary>
        public void Load(string html)
        {
            // The engine factory adds the callbacks to each engine it makes, so scripts find them
            // as globals.
            var configuration = Configuration.Default.With(new EngineCreator((window, options) => AddCallbacks(new Engine(options)))).WithJs();
            // Blocks until the document has loaded from the given text.
            document = BrowsingContext.New(configuration).OpenAsync((request) => request.Content(html)).Result;
            // Elements are wrapped in the order the selector returns them; Wrap returns null for
            // hidden inputs, and those get no control.
            foreach (var htmlElement in document.QuerySelectorAll("input, textarea, select, button").OfType<IHtmlElement>())
            {
                var element = Wrap(htmlElement, ++lastTagIdent);
                if (element != null)
                {
                    elements.Add(element);
                    createControl(element);
                }
            }
            // Renders only once all controls exist.
            B();
        }

        /// <summary>
        /// Sends the whole document markup, including any changes made by scripts, to the container
        /// to render.
        /// </summary>
        public void B() => container.TriggerRenderHtmlRequested(document.DocumentElement.OuterHtml);

        /// <summary>
        /// Adds the CSS as a new style element at the end of the head, then renders again; each
        /// call adds another style element.
        /// </summary>
        public void A(string css)
        {
            var style = document.CreateElement("style");
            style.TextContent = css;
            document.Head.AppendChild(style);
            B();
        }

        public void c()
        {
            // Iterates a copy of the list, so handlers run by Place can change it without breaking
            // the loop.
            foreach (var element in elements.ToList())
            {
                // Looks up each element's rendered box by its tag ident, the attribute set when
                // the element was wrapped.
                element.Place(container.GetElementInfo(element.LiteHtmlTagIdent));
            }
        }

        public global::A.PageState A()
        {
            var state = new global::A.PageState();
            // Elements without a state, such as buttons, are left out.
            foreach (var element in elements.Where((element) => element.State != null))
            {
                state.Values[element.LiteHtmlTagIdent] = element.State;
            }
            return state;
        }

        /// <summary>
        /// Restores saved values by tag ident; elements missing from the state keep their values,
        /// and each restore goes through the element's setter, which may dispatch a change event
        /// and update the page.
        /// </summary>
        public void A(global::A.PageState state)
        {
            foreach (var element in elements.ToList())
            {
                if (state.Values.TryGetValue(element.LiteHtmlTagIdent, out string value))
                {
                    element.State = value;
                }
            }
        }

        // Brings every element in step with the DOM after scripts have run.
        internal void Update()
        {
            foreach (var element in elements.ToList())
            {
                // Walks a copy; the Contains check skips an element that a nested update has
                // already removed, and an element whose Update returns false has left the
                // document.
                if (elements.Contains(element) && !element.Update())
                {
                    elements.Remove(element);
                }
            }
        }

        private ControlHtmlElement Wrap(IHtmlElement htmlElement, int tagIdent)
        {
            // Textareas, selects and button elements are matched by interface, and inputs by their
            // type value, where any type not listed, such as text or password, becomes a text box.
            switch (htmlElement)
            {
                case IHtmlTextAreaElement _:
                    return new TextBoxControlHtmlElement(this, htmlElement, tagIdent);
                case IHtmlSelectElement _:
                    return new SelectControlHtmlElement(this, htmlElement, tagIdent);
                case IHtmlButtonElement _:
                    return new ButtonControlHtmlElement(this, htmlElement, tagIdent);
                case IHtmlInputElement input:
                    switch (input.Type)
                    {
                        case "hidden":
                            return null;
                        case "checkbox":
                            return new CheckableControlHtmlElement(this, htmlElement, tagIdent);
                        case "radio":
                            return new RadioControlHtmlElement(this, htmlElement, tagIdent);
                        case "button":
                        case "submit":
                        case "reset":
                            return new ButtonControlHtmlElement(this, htmlElement, tagIdent);
                        case "range":
                            return new RangeControlHtmlElement(this, htmlElement, tagIdent);
                        default:
                            return new TextBoxControlHtmlElement(this, htmlElement, tagIdent);
                    }
                default:
                    return null;
            }
        }

        private Engine AddCallbacks(Engine engine)
        {
            // Each script callback is handed to invoke rather than run directly; isSettingsEnabled
            // instead calls its function at once and returns the result to the script.
            engine.SetValue("testMagnetoConfig", new Action<string>((configuration) => invoke(() => testMagneto(configuration))));
            engine.SetValue("testSentinelConfig", new Action(() => invoke(testSentinel)));
            engine.SetValue("activateApplication", new Action(() => invoke(() => pu?.Invoke())));
            engine.SetValue("showApplication", new Action(() => invoke(() => pV?.Invoke())));
            engine.SetValue("openAutoSentinelLink", new Action(() => invoke(() => pS?.Invoke())));
            engine.SetValue("isSettingsEnabled", new Func<bool>(() => settingsEnabled()));
            // The provider is called once per engine; with no provider, the value passed is null.
            engine.SetValue("external", scriptObject?.Invoke());
            foreach (var type in scriptTypes)
            {
                // Each type is exposed to scripts under its name without its namespace.
                engine.SetValue(type.Name, TypeReference.CreateTypeReference(engine, type));
            }
            return engine;
        }
    }
}
