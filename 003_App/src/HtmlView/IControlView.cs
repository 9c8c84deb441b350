using System;
using AppKit;

namespace App.HtmlView
{
    /// <summary>
    /// A native control placed over a form element of the page.
    /// </summary>
    internal interface IControlView
    {
        NSControl A();

        void B(Action<NSControl> focusGained);

        void A(Action<NSControl> focusLost);
    }
}
