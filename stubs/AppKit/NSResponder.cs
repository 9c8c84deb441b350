// Stands in for AppKit's NSResponder (macOS).
using Foundation;

namespace AppKit
{
    public class NSResponder : NSObject
    {
        public virtual bool AcceptsFirstResponder() => false;

        public virtual bool BecomeFirstResponder() => true;

        public virtual bool ResignFirstResponder() => true;
    }
}
