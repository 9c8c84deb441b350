/*
 * Holds one hop read from a trace file: its address and name strings, its position in the hop list
 * and its latency samples. Offset is where the hop's first sample sits on the shared timeline, so
 * the importer reads sample s from Latencies[s - Offset] and from LatencyFractions at the same
 * position.
 */
using System.Collections.Generic;

namespace PingHistory
{
    public class TraceHop
    {
        private string m_DisplayName;
        private int m_Index;
        private int m_SampleCount;
        private int m_Offset;
        private List<short> m_Latencies;
        private List<short> m_LatencyFractions;
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }
        public string HostName
        {
            get { return m_HostName; }
            set { m_HostName = value; }
        }
        public string DisplayName
        {
            get { return m_DisplayName; }
            set { m_DisplayName = value; }
        }
        public int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }
        public int SampleCount
        {
            get { return m_SampleCount; }
            set { m_SampleCount = value; }
        }
        public int Offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }
        public List<short> Latencies
        {
            get { return m_Latencies; }
            set { m_Latencies = value; }
        }
        public List<short> LatencyFractions
        {
            get { return m_LatencyFractions; }
            set { m_LatencyFractions = value; }
        }
        /// <summary>
        /// Pads Latencies with value until Latencies.Count + Offset reaches count, adding one to
        /// SampleCount per item; for example Offset 3, five samples and count 10 add two. Latencies
        /// must be assigned first.
        /// </summary>
        public void AppendSamples(int count, short value)
        {
            while (this.Latencies.Count + this.Offset < count)
            {
                this.Latencies.Add(value);
                int sampleCount = this.SampleCount;
                this.SampleCount = sampleCount + 1;
            }
        }
        private string m_Address = string.Empty;
        private string m_HostName = string.Empty;
        public TraceHop()
        {
        }
    }
}
