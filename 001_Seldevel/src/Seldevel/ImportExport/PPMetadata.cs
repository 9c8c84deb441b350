/*
 * Reads a history file's metadata block from a BinaryReader in a fixed order: the target address
 * and name as length-prefixed strings, a time offset, a latency-fractions flag, then a
 * count-prefixed list of host custom values. The fields must be read in exactly this order.
 */
using System.Collections.Generic;
using System.IO;

namespace Seldevel.ImportExport
{
    public class PPMetadata
    {
        public string TargetIP { get; set; }
        public string TargetName { get; set; }
        public int TimeOffset { get; set; }
        public bool LatencyFractions { get; set; }
        public List<string> HostsCustomValues { get; set; }

        public static PPMetadata ReadMetaData(BinaryReader r)
        {
            PPMetadata metadata = new PPMetadata();
            metadata.TargetIP = r.ReadString();
            metadata.TargetName = r.ReadString();
            metadata.TimeOffset = r.ReadInt32();
            metadata.LatencyFractions = r.ReadBoolean();
            // The count comes from the stream; a negative value makes the List constructor throw.
            int count = r.ReadInt32();
            metadata.HostsCustomValues = new List<string>(count);
            for (int i = 0; i < count; i++)
            {
                metadata.HostsCustomValues.Add(r.ReadString());
            }
            return metadata;
        }
    }
}
