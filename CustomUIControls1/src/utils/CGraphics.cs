/*
 * Draws a filled, outlined rectangle with corners of radius 12 onto the caller's Graphics, with
 * the caller's smoothing mode restored afterwards.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CustomUIControls1.utils
{
    public static class CGraphics
    {
        public static void DrawRoundRect(Graphics gr, Rectangle rect, Brush br, Pen pn, bool b_hasShadow)
        {
            Rectangle arc1 = new Rectangle();
            Rectangle arc2 = new Rectangle();
            GraphicsPath graphicsPath = new GraphicsPath();
            float startAngle = 0f;
            float sweepAngle = 0f;
            // Saved so anti-aliasing applies only to this drawing.
            SmoothingMode smoothingMode = gr.SmoothingMode;
            gr.SmoothingMode = SmoothingMode.AntiAlias;
            // When b_hasShadow is false, rect is first filled black and the shape is drawn over a
            // smaller copy.
            if (!b_hasShadow)
            {
                Rectangle rectangle = rect;
                // Shrinks by 1% per side, e.g. 200x100 becomes 196x98; keeping X and Y below
                // leaves the black strips only at right (4px) and bottom (2px).
                rectangle.Inflate(-(int)((float)rect.Width * 0.01f), -(int)((float)rect.Height * 0.01f));
                rectangle.X = rect.Left;
                rectangle.Y = rect.Top;
                arc2 = rect;
                rect = rectangle;
                gr.FillRectangle(Brushes.Black, arc2);
            }
            // Corner arcs use 24x24 boxes (radius 12), traced clockwise from top-left; the lines
            // start 12 pixels in to meet them.
            arc1 = new Rectangle(rect.X, rect.Y, 24, 24);
            startAngle = 180f;
            sweepAngle = 90f;
            graphicsPath.AddArc(arc1, startAngle, sweepAngle);
            graphicsPath.AddLine(rect.X + 12, rect.Y, rect.X + rect.Width - 12, rect.Y);
            arc1 = new Rectangle(rect.X + rect.Width - 24, rect.Y, 24, 24);
            startAngle = -90f;
            sweepAngle = 90f;
            graphicsPath.AddArc(arc1, startAngle, sweepAngle);
            graphicsPath.AddLine(rect.X + rect.Width, rect.Y + 12, rect.X + rect.Width, rect.Y + rect.Height - 12);
            arc1 = new Rectangle(rect.X + rect.Width - 24, rect.Y + rect.Height - 24, 24, 24);
            startAngle = 0f;
            sweepAngle = 90f;
            graphicsPath.AddArc(arc1, startAngle, sweepAngle);
            graphicsPath.AddLine(rect.X + rect.Width - 12, rect.Y + rect.Height, rect.X + 12, rect.Y + rect.Height);
            arc1 = new Rectangle(rect.X, rect.Y + rect.Height - 24, 24, 24);
            startAngle = 90f;
            sweepAngle = 90f;
            graphicsPath.AddArc(arc1, startAngle, sweepAngle);
            graphicsPath.AddLine(rect.X, rect.Y + rect.Height - 12, rect.X, rect.Y + 12);
            // Filled before outlining so the pen stroke stays on top.
            gr.FillPath(br, graphicsPath);
            gr.DrawPath(pn, graphicsPath);
            gr.SmoothingMode = smoothingMode;
            graphicsPath.Dispose();
        }
    }
}
