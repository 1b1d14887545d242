/*
 * Draws one line of text inside a graphical object's bounding box, in the font and colour held by
 * a LabelStyle. The scene manager's AddObject calls Load, which builds the brush, and its
 * RemoveObject and Unload call Unload, which disposes it. Paint needs that brush, so it works only
 * between the two calls.
 */
using System;
using System.Drawing;
using BLayer;

// This is a class prototype regarding a "Label" graphical control item...
namespace CustomUIControls1.utils
{
    /// <summary>
    /// This represents a text region drawn inside
    /// its bounding box...
    /// </summary>
    public class CLabel : CBaseGraphicalObject
    {

        private String m_text;
        private LabelStyle m_style;
        /// <summary>
        /// Built in Load from ForeColor as it is at that moment, so a later colour change shows
        /// only after Load runs again.
        /// </summary>
        private Brush m_br;
        private Enum_Align m_align;
        private Enum_Orientation m_orientation;
        private PointF m_sPoint;
        private PointF m_sPoint2;

        public CLabel()
        {
            m_text = String.Empty;
            m_style = new LabelStyle();
            m_align = Enum_Align.enLeft;
            m_orientation = Enum_Orientation.enHorizontal;
            m_sPoint = new PointF();
        }

        public CLabel(string str_text)
            : this()
        {
            m_text = str_text;
        }

        public string Text
        {
            get { return m_text;  }
            set { m_text = value;  }
        }

        public Enum_Align Align
        {
            get { return m_align; }
            set { m_align = value; }
        }
        public Enum_Orientation Orientation
        {
            get { return m_orientation; }
            set { m_orientation = value; }
        }

        public LabelStyle Style
        {
            get { return m_style; }
            set { m_style = value; }
        }

        public override void Load()
        {
            m_br = new SolidBrush(m_style.ForeColor);
        }

        public override void Unload()
        {
            if (m_br != null)
            {
                m_br.Dispose();
                m_br = null;
            }
        }

        public override void Paint(Graphics gr)
        {
            // Returning here also skips the outline, so an empty label draws nothing at all.
            if (m_text.Length < 1)
                return;

            m_sPoint = new PointF(m_boundingBox.X,
                m_boundingBox.Y);

            m_sPoint2= new PointF(m_boundingBox.X + m_boundingBox.Width,
                m_boundingBox.Y + m_boundingBox.Height);
            
            // Each value is truncated toward zero. For example, X=10.7 with Width 20.6 gives a
            // right edge of 31.3, so the rectangle starts at X=10 with width (int)20.6 = 20.
            Rectangle rect = new Rectangle((int)m_sPoint.X, (int)m_sPoint.Y, (int)(m_sPoint2.X - m_sPoint.X),
                (int)(m_sPoint2.Y - m_sPoint.Y));

            RectangleF rectf = rect;

            // NoWrap keeps the text on one line. m_br is null before Load and after Unload, and
            // DrawString throws on a null brush.
            gr.DrawString(m_text, m_style.FontType, m_br, rectf,
                new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap));
            gr.DrawRectangle(Pens.Black, rect);
        }
    }

    /*
     * Encapsulates the Font and ForeColor for all labels...
     */
    public class LabelStyle
    {
        private Font m_font;
        private Color m_foreColor;

        public LabelStyle()
        {
            // Each style makes its own Font: generic sans-serif, 8.5 points, regular.
            m_font = new Font(FontFamily.GenericSansSerif, 8.5F, FontStyle.Regular);
            m_foreColor = Color.Black;
        }

        public Font FontType
        {
            get { return m_font; }
            set { m_font = value; }
        }

        public Color ForeColor
        {
            get { return m_foreColor; }
            set { m_foreColor = value; }
        }

    }
}
