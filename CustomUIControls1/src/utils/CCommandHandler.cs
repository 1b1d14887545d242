using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace CustomUIControls1.utils
{
    /// <summary>
    /// Runs queued CCommands in order on its own worker thread: each command's Update runs on that
    /// thread, then its Render on the thread of ParentCtrl, so Render may touch the controls. The
    /// handler starts locked: commands queue up, and nothing runs until Unlock. OnHandlerIdle is
    /// raised on the worker each time the queue runs empty. Stop ends the worker for good.
    /// </summary>
    public class CCommandHandler
    {
        private Control m_parentCtrl;
        private Queue<CCommand> m_commands;
        private ManualResetEvent m_unlocked;
        private AutoResetEvent m_commandAdded;
        private volatile bool m_stopped;
        private Thread m_worker;

        public event EventHandler OnHandlerIdle;

        public CCommandHandler(Control parentCtrl)
        {
            m_parentCtrl = parentCtrl;
            m_commands = new Queue<CCommand>();
            m_unlocked = new ManualResetEvent(false);
            m_commandAdded = new AutoResetEvent(false);
            m_stopped = false;
            m_worker = new Thread(new ThreadStart(Run));
            m_worker.IsBackground = true;
            m_worker.Name = "CCommandHandler";
            m_worker.Start();
        }

        public Control ParentCtrl
        {
            get { return m_parentCtrl; }
            set { m_parentCtrl = value; }
        }

        public void AddCommand(CCommand cmd)
        {
            cmd.CommandHandler = this;
            lock (m_commands)
            {
                m_commands.Enqueue(cmd);
            }
            m_commandAdded.Set();
        }

        public void Unlock()
        {
            m_unlocked.Set();
        }

        /// <summary>
        /// Returns at once; a command whose Update is running finishes it, and its Render is skipped.
        /// </summary>
        public void Stop()
        {
            m_stopped = true;
            m_unlocked.Set();
            m_commandAdded.Set();
        }

        private void Run()
        {
            m_unlocked.WaitOne();
            while (!m_stopped)
            {
                CCommand cmd = null;
                lock (m_commands)
                {
                    if (m_commands.Count > 0)
                    {
                        cmd = m_commands.Dequeue();
                    }
                }
                if (cmd == null)
                {
                    if (OnHandlerIdle != null)
                    {
                        OnHandlerIdle(this, EventArgs.Empty);
                    }
                    m_commandAdded.WaitOne();
                    continue;
                }

                cmd.DoUpdate();
                if (m_stopped)
                {
                    break;
                }
                Render(cmd);
            }
        }

        private void Render(CCommand cmd)
        {
            Control ctrl = m_parentCtrl;
            if (ctrl.IsDisposed)
            {
                m_stopped = true;
            }
            else if (!ctrl.IsHandleCreated)
            {
                // The control is not shown yet: the command waits in the queue and runs again.
                AddCommand(cmd);
            }
            else
            {
                try
                {
                    ctrl.Invoke(new MethodInvoker(cmd.DoRender));
                }
                catch (ObjectDisposedException)
                {
                    m_stopped = true;
                }
                catch (InvalidOperationException)
                {
                    // The handle went away while the call was on its way.
                    m_stopped = true;
                }
            }
        }
    }
}
