using System;

namespace CustomUIControls1.utils
{
    /// <summary>
    /// One step of work for a CCommandHandler: Update runs on the handler's worker thread, then
    /// Render on the thread of the handler's control. It runs once per AddCommand; a command that
    /// repeats adds itself again to its CommandHandler from Render.
    /// </summary>
    public class CCommand
    {
        public event EventHandler Update;
        public event EventHandler Render;

        private CCommandHandler m_commandHandler;

        /// <summary>
        /// The handler this command was last added to.
        /// </summary>
        public CCommandHandler CommandHandler
        {
            get { return m_commandHandler; }
            internal set { m_commandHandler = value; }
        }

        internal void DoUpdate()
        {
            if (Update != null)
            {
                Update(this, EventArgs.Empty);
            }
        }

        internal void DoRender()
        {
            if (Render != null)
            {
                Render(this, EventArgs.Empty);
            }
        }
    }
}
