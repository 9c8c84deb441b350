/*
 * Holds one text entry from a trace file; the importer attaches Text to the time at Times[Index +
 * 1] and skips entries whose index falls outside that list.
 */
namespace PingHistory
{
    public class HostEntry
    {
        private string m_Text;
        private int m_Index;
        private int m_Span;
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
        public int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }
        public int Span
        {
            get { return m_Span; }
            set { m_Span = value; }
        }
        public HostEntry()
        {
            this.Text = string.Empty;
            this.Index = 0;
            this.Span = -1;
        }
    }
}
