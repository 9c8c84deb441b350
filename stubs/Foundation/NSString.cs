// Stands in for Foundation's NSString (macOS).
namespace Foundation
{
    public class NSString : NSObject
    {
        private readonly string text;

        public NSString(string text)
        {
            this.text = text;
        }

        public override string ToString() => text;
    }
}
