// Stands in for Foundation's NSDictionary (macOS).
namespace Foundation
{
    public class NSDictionary : NSObject
    {
    }
}
