/*
 * Stores one session-id callback set through A, and does nothing else.
 */
namespace B
{
    public class SessionProvider
    {
        private StringCallback callback;

        public void A(StringCallback callback)
        {
            this.callback = callback;
        }
    }
}
