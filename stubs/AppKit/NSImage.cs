// Stands in for AppKit's NSImage (macOS). It decodes nothing: its size is read from a PNG header,
// and other data gives an empty image.
using CoreGraphics;
using Foundation;

namespace AppKit
{
    public class NSImage : NSObject
    {
        public NSImage(NSData data)
        {
            byte[] bytes = data.ToArray();
            if (bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
            {
                Size = new CGSize(BigEndian(bytes, 16), BigEndian(bytes, 20));
            }
        }

        public CGSize Size { get; }

        public CGImage AsCGImage(ref CGRect proposedDestRect, NSGraphicsContext referenceContext, NSDictionary hints)
        {
            return new CGImage(proposedDestRect.Width, proposedDestRect.Height);
        }

        private static int BigEndian(byte[] bytes, int offset) => bytes[offset] << 24 | bytes[offset + 1] << 16 | bytes[offset + 2] << 8 | bytes[offset + 3];
    }
}
