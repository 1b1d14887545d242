/*
 * Static helpers for geometry and screen size: a rectangle's centre, the primary screen's size and
 * bounds, its aspect ratio and inverse, and degree-to-radian conversion. Screen values are read
 * from Screen.PrimaryScreen on every call, so they follow the current primary display.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer
{
    public class GraphUtils
    {
        public static Point GetCenterPoint(Rectangle bounds)
        {
            // Math.Round uses banker's rounding, so a width of 5 gives an offset of 2 (2.5 rounds
            // to even) and a width of 7 gives 4 (3.5 rounds to 4).
            Point p = new Point(bounds.X + (int)System.Math.Round(bounds.Width / 2.0),
                bounds.Y + (int)System.Math.Round(bounds.Height / 2.0));
            return p;
        }

        public static Size GetScreenRes()
        {
            int width = Screen.PrimaryScreen.Bounds.Width;
            int height = Screen.PrimaryScreen.Bounds.Height;
            return new Size(width, height);
        }

        public static Rectangle GetScreenResRt()
        {
            return Screen.PrimaryScreen.Bounds;
        }

        public static float GetScreenAspectRatio()
        {
            Size curScreen = GetScreenRes();
            // A 1920 by 1080 screen gives about 1.778.
            return (float)curScreen.Width / (float)curScreen.Height;
        }

        public static float GetScreenAspectAdjustment()
        {
            Size curScreen = GetScreenRes();
            // The inverse of the aspect ratio; for 1920 by 1080 it is 0.5625.
            return (float)curScreen.Height / (float)curScreen.Width;
        }

        public static double DegreesToRadians(float degrees)
        {
            // For example, 90 degrees gives PI/2, about 1.5708.
            double radians = degrees * System.Math.PI / 180.0;
            return radians;
        }
    }
}
