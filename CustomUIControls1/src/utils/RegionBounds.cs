using System.Drawing;

namespace CustomUIControls1.utils
{
    /*
     * Encapsulates a rectangular region for drawing for a world
     * coordinate system; it is used to calculate "rubberband" in both
     * 2D cases for; sometimes this data structure can also be a 
     * view port...
     */
    public struct RegionBounds
    {
        /// <summary>
        /// Values are not validated; XMin greater than XMax gives a negative Width, and Height
        /// behaves the same way.
        /// </summary>
        private float m_XMin;
        private float m_XMax;
        private float m_YMin;
        private float m_YMax;

        public RegionBounds(float xmin, float xmax, float ymin,
            float ymax)
        {
            m_XMin = xmin;
            m_XMax = xmax;
            m_YMin = ymin;
            m_YMax = ymax;
        }

        public float XMin
        {
            get { return m_XMin; }
            set { m_XMin = value; }
        }

        public float XMax
        {
            get { return m_XMax; }
            set { m_XMax = value; }
        }

        public float YMin
        {
            get { return m_YMin; }
            set { m_YMin = value; }
        }

        public float YMax
        {
            get { return m_YMax; }
            set { m_YMax = value; }
        }

        public float Width
        {
            get { return m_XMax - m_XMin; }
        }

        public float Height
        {
            get { return m_YMax - m_YMin; }
        }


        /// <summary>
        /// Let's anyone who holds this object
        /// slide it around in "world space"...
        /// </summary>
        /// <param name="x_min">Place bounding box top, left corner at (x_min, y_min)...</param>
        /// <param name="y_min">Place bounding box top, left corner at (x_min, y_min)...</param>
        public void TranslateTo(float x_min, float y_min)
        {
            // Width and Height are read before the minimums move, so the size is kept, e.g. X
            // 10..30 moved to 50 becomes 50..70.
            float xdelta = Width;
            float ydelta = Height;
            m_XMin = x_min;
            m_XMax = x_min + xdelta;
            m_YMin = y_min;
            m_YMax = y_min + ydelta;
        }

        public Rectangle GetRect()
        {
            Rectangle rect = new Rectangle();

            // The casts truncate, e.g. XMin 1.7 and Width 2.6 give X 1 and Width 2.
            rect = new Rectangle((int)XMin, (int)YMin, (int)Width,
                (int)Height);

            return rect;
        }

        public RectangleF GetRectF()
        {
            RectangleF rect = new RectangleF();

            rect = new RectangleF(XMin, YMin, Width, Height);

            return rect;
        }

        public override string ToString()
        {
            return string.Format("X={0} Y={1} WIDTH={2} HEIGHT={3}",
                XMin, YMin, Width, Height);
        }

    }
}
