using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace WinGDI32
{
    /// <summary>
    /// Wraps Gdi32 and user32 calls for window regions and for dragging borderless windows; the
    /// last region created is kept in _hRgn.
    /// </summary>
    public class WinGDI32Class
    {

        /// <summary>
        /// Win32 message and hit-test codes.
        /// </summary>
        public const Int32 WM_NCLBUTTONDOWN = 0xA1;
        public const Int32 WM_NCLBUTTONUP = 0xA2;
        public const Int32 HT_CAPTION = 0x2;

        [DllImport("Gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr CreateEllipticRgn
        (
int nLeftRect,     // x-coordinate of upper-left corner
int nTopRect,      // y-coordinate of upper-left corner
int nRightRect,    // x-coordinate of lower-right corner
int nBottomRect    // y-coordinate of lower-right corner
        );

        [DllImport("Gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool DeleteObject
        (
IntPtr hObject        // handle to graphic object
        );

        [DllImport("Gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr SelectObject
        (
         UInt64 hdc,         // handle to DC
         IntPtr hgdiobj      // handle to object
        );

        [DllImport("Gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern int SelectClipRgn
        (
 IntPtr hdc,      // handle to DC
 IntPtr hrgn      // handle to region
        );

        [DllImport("Gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern Boolean RoundRect
        (
int x1,       // x-coord of upper-left corner of rectangle,
 int y1,       // y-coord of upper-left corner of rectangle
 int x2,       // x-coord of lower-right corner of rectangle
 int y2,       // y-coord of lower-right corner of rectangle
 int x3,       // x-dimension of roundness of the corners
 int y3       // y-dimension of roundness of the corners
        );

        [DllImport("Gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern uint SetBoundsRect
        (IntPtr lpRECT, uint flags
        );

        [DllImport("Gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern void FillSolidRect
        (int x, int y, int cx, int cy, uint clr
        );

        [DllImport("Gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr CreateRoundRectRgn(
    int x1,       // x-coord of upper-left corner of rectangle, 
    int y1,       // y-coord of upper-left corner of rectangle
    int x2,       // x-coord of lower-right corner of rectangle
    int y2,       // y-coord of lower-right corner of rectangle
    int x3,       // x-dimension of roundness of the corners
    int y3       // y-dimension of roundness of the corners
);




        [DllImport("user32.dll")]
        public static extern Int32 SendMessage(IntPtr hWnd, Int32 Msg, Int32 wParam, Int32 lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// With the left button only, this moves the window with the mouse until the button is
        /// released.
        /// </summary>
        public static void MoveBorderlessDialog(IntPtr handle, System.Windows.Forms.MouseButtons e)
        {
            if (e == System.Windows.Forms.MouseButtons.Left)
            {
                // The window follows the mouse until the button is released, as a caption drag does.
                System.Windows.Forms.Control form = System.Windows.Forms.Control.FromHandle(handle);
                Point start = System.Windows.Forms.Cursor.Position;
                Point location = form.Location;
                while (System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.Left)
                {
                    Point now = System.Windows.Forms.Cursor.Position;
                    form.Location = new Point(location.X + now.X - start.X, location.Y + now.Y - start.Y);
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
            }
        }

        public WinGDI32Class(Graphics g)
        {
            _g = g;
        }

        public Boolean RoundRectRgn(int x1, int y1, int x2, int y2, int x3, int y3)
        {
            _hRgn = CreateRoundRectRgn(x1,y1,x2,y2,x3,y3);
            Boolean b_results = _hRgn != System.IntPtr.Zero;
            return b_results;


        }

        /// <summary>
        /// Returns false when CreateEllipticRgn returns a null handle; otherwise the handle stays
        /// in _hRgn for DestroyRegion.
        /// </summary>
        public Boolean MakeCircleRegion(int x, int y, int right, int bottom)
        {
            _hRgn = CreateEllipticRgn(x, y, right, bottom);
            if (_hRgn == System.IntPtr.Zero)
            {
                return false;
            }
            else
                return true;

        }

        /// <summary>
        /// Deletes the region held in _hRgn; call it once for each region created.
        /// </summary>
        public Boolean DestroyRegion()
        {
            Boolean b_ans = DeleteObject(_hRgn);
            return b_ans;
        }


        public struct RECT
        {
            uint left;
            uint top;
            uint right;
            uint bottom;
        }

        public IntPtr _hRgn;
        public Region _region;
        private Graphics _g;
    }
}
