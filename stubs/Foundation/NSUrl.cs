// Stands in for Foundation's NSUrl (macOS).
namespace Foundation
{
    public class NSUrl : NSObject
    {
        public NSUrl(string url)
        {
            AbsoluteString = url;
        }

        public string AbsoluteString { get; }
    }
}
