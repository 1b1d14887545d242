using System.Drawing;
using System.Drawing.Drawing2D;

namespace CustomUIControls1
{
    /// <summary>
    /// Adds rounded rectangles to a Graphics: the corners are quarter circles of the given radius.
    /// </summary>
    public class ExtendedGraphics
    {
        private Graphics m_graphics;

        public ExtendedGraphics(Graphics graphics)
        {
            m_graphics = graphics;
        }

        public Graphics Graphics
        {
            get { return m_graphics; }
            set { m_graphics = value; }
        }

        public void DrawRoundRectangle(Pen pen, int x, int y, int width, int height, int radius)
        {
            using (GraphicsPath path = GetRoundRectangle(x, y, width, height, radius))
            {
                m_graphics.DrawPath(pen, path);
            }
        }

        public void FillRoundRectangle(Brush brush, int x, int y, int width, int height, int radius)
        {
            using (GraphicsPath path = GetRoundRectangle(x, y, width, height, radius))
            {
                m_graphics.FillPath(brush, path);
            }
        }

        private static GraphicsPath GetRoundRectangle(int x, int y, int width, int height, int radius)
        {
            int d = radius * 2;
            GraphicsPath path = new GraphicsPath();
            path.AddArc(x, y, d, d, 180, 90);
            path.AddArc(x + width - d, y, d, d, 270, 90);
            path.AddArc(x + width - d, y + height - d, d, d, 0, 90);
            path.AddArc(x, y + height - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
