// Stands in for Foundation's NSData (macOS): a block of bytes.
using System.IO;

namespace Foundation
{
    public class NSData : NSObject
    {
        private readonly byte[] bytes;

        private NSData(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public static NSData FromStream(Stream stream)
        {
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return new NSData(copy.ToArray());
            }
        }

        public byte[] ToArray() => bytes;
    }
}
