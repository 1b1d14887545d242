using System;
using System.Windows.Forms;
namespace CustomUIControls1
{
    /// <summary>
    /// This class handles delay refresh the scrollposition of the listview as soon as a insert happens.
    /// </summary>
    public class ListViewExScroll : ListView
    {

        private const int WM_VSCROLL = 277;
        private const int WM_LBUTTONDOWN = 513;
        private const int WM_SETFOCUS = 7;
        private const int WM_KILLFOCUS = 8;
        private readonly IntPtr SB_ENDSCROLL = (IntPtr)8;
        private readonly IntPtr SB_BOTTOM = (IntPtr)7;
        private bool _scrollable = true;

     
        public ListViewExScroll()
        {
        }

        /// <summary>
        /// tracks whether the list may keep scrolling to the bottom
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Any left click, or any vertical scroll other than jump-to-bottom, stops automatic
            // scrolling.
            if (m.Msg == WM_LBUTTONDOWN || (m.Msg == WM_VSCROLL && m.WParam != SB_BOTTOM))
            {
                // User clicked on somewhere in the list or scrollbar was dragged
                _scrollable = false;
            }

            // This comes after the check above, which has already cleared the flag for this same
            // message. Ending a scrollbar interaction turns automatic scrolling back on only
            // when the last row is fully in view.
            if (m.Msg == WM_VSCROLL && m.WParam == SB_ENDSCROLL)
            {
                // User dragged the scrollbar and reached the bottom
                _scrollable = Items.Count == 0 || Items[Items.Count - 1].Bounds.Bottom <= ClientRectangle.Bottom;
            }

            // The base list view is handed a focus-loss message in place of focus-gain.
            if (m.Msg == WM_SETFOCUS)
                m.Msg = WM_KILLFOCUS;
            base.WndProc(ref m);
        }

        /// <summary>
        /// scroll to end if bScrollable = true may be set with property _scollable
        /// </summary>
        public void ScrollToEnd(bool bScrollable)
        {
            try
            {
                // Checked before Handle is read, since reading Handle on a disposed control
                // throws.
                if (this.IsDisposed)
                    return;
                // Only the argument decides here; the flag kept by WndProc is not consulted.
                if (bScrollable)
                {
                    if (IntPtr.Zero != this.Handle)
                    {
                        Message m = Message.Create(this.Handle, WM_VSCROLL, SB_BOTTOM, IntPtr.Zero);
                        // Sent straight to the base, skipping the tracking in the override.
                        base.WndProc(ref m);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        public void ScrollToEnd()
        {
            try
            {
                if (this.IsDisposed)
                    return;
                if (_scrollable)
                {
                    if (IntPtr.Zero != this.Handle)
                    {
                        Message m = Message.Create(this.Handle, WM_VSCROLL, SB_BOTTOM, IntPtr.Zero);
                        base.WndProc(ref m);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }


    }
}
