using System;
using System.Drawing;

namespace CustomUIControls1.utils
{
    /// <summary>
    /// Base of every object that CSceneMgr holds (images, wires, labels): its bounding box in world
    /// coordinates, the name it is found by, the Guid the scene manager gives it, and the steps the
    /// scene manager calls on it: Load and Unload (drawing tools), Paint and Animate.
    /// </summary>
    public abstract class CBaseGraphicalObject
    {
        protected RectangleF m_boundingBox;
        protected CSceneMgr m_sceneMgr;
        private String m_name;
        private Guid m_nodeGUID;
        private bool m_active;

        /// <summary>
        /// A new object is active (painted) and has an empty name.
        /// </summary>
        protected CBaseGraphicalObject()
        {
            m_boundingBox = new RectangleF();
            m_sceneMgr = null;
            m_name = String.Empty;
            m_nodeGUID = Guid.Empty;
            m_active = true;
        }

        public RectangleF BoundingBox
        {
            get { return m_boundingBox; }
            set { m_boundingBox = value; }
        }

        public String Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public Guid NodeGUID
        {
            get { return m_nodeGUID; }
            set { m_nodeGUID = value; }
        }

        /// <summary>
        /// CSceneMgr paints only active objects; inactive ones can still be hit and found.
        /// </summary>
        public bool Active
        {
            get { return m_active; }
            set { m_active = value; }
        }

        public CSceneMgr SceneMgr
        {
            get { return m_sceneMgr; }
            set { m_sceneMgr = value; }
        }

        // Creates the Brushes/Pens the object paints with.
        public virtual void Load()
        {
        }

        // Disposes of the Brushes/Pens made by Load.
        public virtual void Unload()
        {
        }

        // Draws the object in world coordinates; the scene manager has set the view matrix on gr.
        public abstract void Paint(Graphics gr);

        // Advances the object by f_time milliseconds; objects that do not move keep this empty body.
        public virtual void Animate(float f_time)
        {
        }
    }
}
