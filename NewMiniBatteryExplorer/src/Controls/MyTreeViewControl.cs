/*
 * A TreeView that draws double-buffered and drops every background-erase message before the base
 * handler runs.
 */
using System.Windows.Forms;

namespace NewMiniBatteryExplorer.Controls
{
    class MyTreeViewControl : TreeView
    {
        public MyTreeViewControl()
        {
            this.DoubleBuffered = true;
        }

        protected override void WndProc(ref System.Windows.Forms.Message messg)
        {
            if (Win32.WM_ERASEBKGND == messg.Msg)
            {
                // Message 0 is WM_NULL, so the base handler does no erasing.
                messg.Msg = 0;
            }

            base.WndProc(ref messg);
        }
    }
}
