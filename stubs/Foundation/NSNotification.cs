// Stands in for Foundation's NSNotification (macOS).
namespace Foundation
{
    public class NSNotification : NSObject
    {
    }
}
