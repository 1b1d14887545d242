using System.Drawing;
using System.Windows.Forms;
using CustomUIControls1.utils;

namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    /// <summary>
    /// The double-buffered panel the hardware map's scene is painted on.
    /// </summary>
    public class CPanelDraw : Panel
    {
        public CPanelDraw()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }
    }

    /// <summary>
    /// The frame drawn behind the selected node of the hardware map.
    /// </summary>
    public class CHighlight : CBaseGraphicalObject
    {
        private Pen m_pen;
        private Brush m_brush;

        public override void Load()
        {
            m_pen = new Pen(Color.Yellow, 2.0f);
            m_brush = new SolidBrush(Color.FromArgb(96, Color.Yellow));
        }

        public override void Unload()
        {
            if (null != m_pen) m_pen.Dispose();
            if (null != m_brush) m_brush.Dispose();
            m_pen = null;
            m_brush = null;
        }

        public override void Paint(Graphics gr)
        {
            if (null == m_pen)
                Load();

            RectangleF rc = m_boundingBox;
            rc.Inflate(4.0f, 4.0f);
            gr.FillRectangle(m_brush, rc);
            gr.DrawRectangle(m_pen, rc.X, rc.Y, rc.Width, rc.Height);
        }
    }
}
