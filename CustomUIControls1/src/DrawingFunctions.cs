using System.Drawing;

namespace CustomUIControls1
{
    public static class DrawingFunctions
    {
        /// <summary>
        /// Draws the right-pointing triangle of a menu item that has a submenu: its left edge at x,
        /// centred on yCenter, width high; white on the released image, black on the hovered one.
        /// </summary>
        public static void DrawMenuTriangle(Graphics g, int x, int yCenter, int width, bool bWhite)
        {
            Point[] points = new Point[] {
                new Point(x, yCenter - width / 2),
                new Point(x, yCenter + width / 2),
                new Point(x + width / 2, yCenter) };
            g.FillPolygon(bWhite ? Brushes.White : Brushes.Black, points);
        }
    }
}
