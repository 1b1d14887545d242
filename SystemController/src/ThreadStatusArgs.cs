namespace SystemController
{
    // EventArgs that tell a StatusHandler where a controller thread is in its life
    public class ThreadStatusArgs : System.EventArgs
    {
        public enum States
        {
            StartNormal,
            Running,
            Stopped
        }

        private States m_state;

        public ThreadStatusArgs(States state)
        {
            m_state = state;
        }

        public States State
        {
            get { return m_state; }
            set { m_state = value; }
        }
    }
}
