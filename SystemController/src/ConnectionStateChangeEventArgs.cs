namespace SystemController
{
    // EventArgs used to indicate to subscribers what the current system connection state is
    public class ConnectionStateChangeEventArgs : System.EventArgs
    {
        public enum Enum_ConnectionState
        {
            enUnknown,
            enDisconnected,
            enConnected
        }

        private Enum_ConnectionState m_connectionState;

        public ConnectionStateChangeEventArgs()
            : base()
        {
            // This device type doesn't really have a handle..
        }
        /// <summary>
        /// The parameterless constructor leaves the state at enUnknown, the enum's default value.
        /// </summary>
        public ConnectionStateChangeEventArgs(Enum_ConnectionState state) : this()
        {
            m_connectionState = state;
        }

        /// <summary>
        /// Always 0, because this device type has no connection handle.
        /// </summary>
        public uint ConnectionHandle
        {
            get
            {
                return 0;
            }
        }

        public Enum_ConnectionState ConnectionState
        {
            get { return m_connectionState; }
            set { m_connectionState = value; }
        }
    }
}
