/*
 * Holds one group of hops read from a trace file: Members are indices into the importer's hop
 * list, and the importer walks samples from FirstIndex up to but excluding EndIndex for every
 * member.
 */
namespace PingHistory
{
    public class HopGroup
    {
        private int m_Count;
        private int m_FirstIndex;
        private int m_EndIndex;
        private int[] m_Members;
        public int Count
        {
            get { return m_Count; }
            set { m_Count = value; }
        }
        public int FirstIndex
        {
            get { return m_FirstIndex; }
            set { m_FirstIndex = value; }
        }
        public int EndIndex
        {
            get { return m_EndIndex; }
            set { m_EndIndex = value; }
        }
        public int[] Members
        {
            get { return m_Members; }
            set { m_Members = value; }
        }
        public HopGroup()
        {
            this.Count = 0;
            this.FirstIndex = 0;
            this.EndIndex = 0;
        }
    }
}
