using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

namespace CustomUIControls1.utils
{
    /// <summary>
    /// Holds the scene's graphical objects and maps their world coordinates to the screen through a
    /// clipping-region matrix and a viewport matrix. It also hit-tests, animates and paints them;
    /// animation runs through CCommandHandler only when a control is passed in.
    /// </summary>
    public class CSceneMgr
	{
        /// <summary>
        /// Called after every object has advanced one frame, and only while the drawing control
        /// still has a window handle.
        /// </summary>
        public delegate void fnPostAnimationFrame();

        private List<CBaseGraphicalObject> m_objects;
        /// <summary>
        /// Every HitTest call rebuilds this list, so HitList always reflects the most recent test
        /// only.
        /// </summary>
        private List<CBaseGraphicalObject> m_hitList;
        private SizeF m_worldSize;
        private RegionBounds m_viewPort;
        private RegionBounds m_clippingRegion;
        private Matrix m_clippingRegionMtx;
        private Matrix m_viewPortMtx;
        /// <summary>
        /// These hold the largest right and bottom edges among the objects' bounding boxes; they
        /// start at 0, so they never go below zero.
        /// </summary>
        private float m_maxX;
        private float m_maxY;
        private Control m_drawingControl;
        private bool m_animationOn;
        private object m_rwLock;
        private fnPostAnimationFrame m_fnPostAnimationFramePtr;
        private CCommandHandler m_commandHandler;
        private CCommand m_animation;

        /// <summary>
        /// This constructor leaves m_commandHandler and m_animation null, so animation and the
        /// close/destroy cleanup exist only when a control is given.
        /// </summary>
        public CSceneMgr()
        {
            m_objects = new List<CBaseGraphicalObject>();
            m_viewPort = new RegionBounds();
            m_worldSize = new SizeF();
            m_clippingRegion = new RegionBounds();
            m_maxX = m_maxY = 0;
            m_hitList = new List<CBaseGraphicalObject>();
            m_clippingRegionMtx = new Matrix();
            m_viewPortMtx = new Matrix();
            m_animationOn = false;
            m_drawingControl = null;
            m_rwLock = new object();
            m_fnPostAnimationFramePtr = null;
        }

        /// <summary>
        /// Queues nothing yet; it wires the animation command and hooks handle destruction and form
        /// closing so both stop the handler and unload the objects.
        /// </summary>
        public CSceneMgr(Control drawingControl)
            : this()
        {
            m_commandHandler = new CCommandHandler(drawingControl);
            m_commandHandler.OnHandlerIdle += new EventHandler(m_commandHandler_OnHandlerIdle);
            m_animation = new CCommand();
            m_animation.Update += new EventHandler(m_animation_Update);
            m_animation.Render += new EventHandler(m_animation_Render);
            m_drawingControl = drawingControl;
            m_commandHandler.ParentCtrl = drawingControl;

            m_drawingControl.HandleDestroyed += new EventHandler(m_drawingControl_HandleDestroyed);

            // FindForm returns null if the control is not on a form yet; then only HandleDestroyed
            // triggers the cleanup.
            Form parentForm = m_drawingControl.FindForm();
            if (parentForm != null)
            {
                parentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
            }
        }

        /// <summary>
        /// This may run as well as ParentForm_FormClosing; Unload empties the list, so the second
        /// run finds nothing to unload.
        /// </summary>
        private void m_drawingControl_HandleDestroyed(object sender, EventArgs e)
        {
            Debug.WriteLine("Entering HandleDestroyed()...");
            m_commandHandler.Stop();
            Unload();
            Debug.WriteLine("...Ending HandleDestroyed()");
        }

        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Debug.WriteLine("Entering FormClosing()...");
            m_commandHandler.Stop();
            Unload();
            Debug.WriteLine("...Ending FormClosing()");
        }

        /// <summary>
        /// The animation command is queued and the handler unlocked only when b_animationOn is
        /// true.
        /// </summary>
        public CSceneMgr(Control drawingControl, bool b_animationOn)
            : this(drawingControl)
        {
            m_animationOn = b_animationOn;

            if (b_animationOn)
            {
                // Let's attach to the command handler...
                m_commandHandler.AddCommand(m_animation);
                // Unlock comes after AddCommand, so the animation command is already queued when
                // the handler is released.
                m_commandHandler.Unlock();
            }
        }

        public void SetPostAnimationFrameCallback(fnPostAnimationFrame handler)
        {
            m_fnPostAnimationFramePtr = handler;
        }

        public Control DrawingControl
        {
            get { return m_drawingControl; }
            // Assigning a new control here leaves the command handler and the
            // HandleDestroyed/FormClosing hooks on the control given to the constructor.
            set { m_drawingControl = value; }
        }

        // The list of objects that were "hit" (or corresponding)...
		public List<CBaseGraphicalObject> HitList
        {
            get { return m_hitList; }
        }

        // Basic A/D/R, no Undo/Redo here...
        public void AddObject(CBaseGraphicalObject obj)
        {
            // Each call assigns a fresh Guid; adding the same instance twice lists it twice and
            // keeps only the second Guid.
            obj.NodeGUID = Guid.NewGuid();
            m_objects.Add(obj);
            obj.SceneMgr = this;
            // Extents only grow here, e.g. boxes with Right 120 and then 80 leave the world width
            // at 120.
            if (obj.BoundingBox.Right > m_maxX)
            {
                m_maxX = obj.BoundingBox.Right;
            }
            if (obj.BoundingBox.Bottom > m_maxY)
            {
                m_maxY = obj.BoundingBox.Bottom;
            }
            m_worldSize.Width = m_maxX;
            m_worldSize.Height = m_maxY;
            // Must call obj.Load() so that the Brushes/Pens are
            // Initialized and made to "live"...
            obj.Load();
        }

        // Again, no "Undo" here...
        public void RemoveObject(CBaseGraphicalObject obj)
        {
            // This "Unloads" the Brushes/Pens, i.e. deallocates them
            // and sets them to null (Hence, it, "unloads" them)...
            obj.Unload();
            // Remove drops only the first occurrence and does nothing if obj is absent; obj.Unload
            // has already run either way.
            m_objects.Remove(obj);
            ResetWorldBoundaries();
        }

        // This should be called by a "File/New" call, right?
        public void RemoveAllObjects()
        {
            // This goes not only remove the Brushes/Pens, but also
            // clears the "m_objects" array...
            Unload();
            m_objects.Clear();
            ResetWorldBoundaries();
        }

        /// <summary>
        /// Only m_maxX and m_maxY are recomputed; m_worldSize keeps its value until the next
        /// AddObject or WorldSize set. With no objects both maxima end at 0.
        /// </summary>
        private void ResetWorldBoundaries()
        {
            m_maxX = m_maxY = 0;
            foreach (CBaseGraphicalObject obj in m_objects)
            {
                if (obj.BoundingBox.Right > m_maxX)
                {
                    m_maxX = obj.BoundingBox.Right;
                }
                if (obj.BoundingBox.Bottom > m_maxY)
                {
                    m_maxY = obj.BoundingBox.Bottom;
                }
            }
        }

        /// <summary>
        /// Returns the first object in insertion order whose Name equals str_name, or null when
        /// none matches.
        /// </summary>
        public CBaseGraphicalObject Find(string str_name)
        {
            CBaseGraphicalObject pRef = null;
            foreach (CBaseGraphicalObject obj in m_objects)
            {
                if (obj.Name.Equals(str_name))
                {
                    // Found!
                    pRef = obj;
                    break;
                }
            }
            return pRef;
        }

        /// <summary>
        /// RegionBounds is a struct, so the getter returns a copy; editing that copy does not
        /// rebuild the matrix, and the whole value must be assigned.
        /// </summary>
        public RegionBounds ViewPort
        {
            get { return m_viewPort; }
            set
            {
                m_viewPort = value;

                // Let's "pre-compute" the matrix transform for ViewPort,
                // which we want "normalized" to the range [-1.0f,+1.0f]...
                m_viewPortMtx.Reset();
                // Scale takes half the extent and Translate the centre, e.g. XMin 0 and XMax 400
                // give 200 for both.
                m_viewPortMtx.Scale((m_viewPort.XMax - m_viewPort.XMin) / 2.0f,
                    (m_viewPort.YMax - m_viewPort.YMin) / 2.0f);
                m_viewPortMtx.Translate((m_viewPort.XMin + m_viewPort.XMax) / 2.0f,
                    (m_viewPort.YMin + m_viewPort.YMax) / 2.0f);
            }
        }

        // For an unbounded WorldSize, the World "Upper Right"
        // corner extents are calulated as after all of the Graphical
        // Objects are loaded into the Scene Manager.
        public SizeF WorldSize
        {
            get { return m_worldSize; }
            set
            {
                m_worldSize = value;
            }
        }

        /// <summary>
        /// Same copy rule as ViewPort: the matrix is rebuilt only when a whole RegionBounds is
        /// assigned.
        /// </summary>
        public RegionBounds ClippingRegion
        {
            get { return m_clippingRegion; }
            set
            {
                m_clippingRegion = value;

                // Let's "pre-compute" the matrix transform for Clipping Region,
                // which we want "normalized" to the range [-1.0f,+1.0f]...
                float dx = m_clippingRegion.XMax - m_clippingRegion.XMin;
                // A zero extent would make 2/dx infinite; with 0.0001 the scale stays finite at
                // 20000.
                if (dx == 0.0f)
                    dx = 0.0001f;   // Don't get killed by a "divide by zero"...
                float dy = m_clippingRegion.YMax - m_clippingRegion.YMin;
                if (dy == 0.0f)
                    dy = 0.0001f;   // Don't get killed by a "divide by zero"...
                m_clippingRegionMtx.Reset();
                // Example: XMin 0 and XMax 100 give dx 100, a scale of 0.02 and a translation of
                // -1.
                m_clippingRegionMtx.Scale(2.0f / dx, 2.0f / dy);
                m_clippingRegionMtx.Translate((m_clippingRegion.XMin + m_clippingRegion.XMax) / -dx,
                    (m_clippingRegion.YMin + m_clippingRegion.YMax) / -dy);
            }
        }


        /// <summary>
        /// Brute-Force (AABB - Axis Aligned Bounding Boxes)
        /// </summary>
        /// <param name="box1">BoundingBox of Item1</param>
        /// <param name="box2">BoundingBox of Item2</param>
        /// <returns>Intersect = true, no intersection is false...</returns>
        /// 
        private bool IntersectionTest(RegionBounds box1, RegionBounds box2)
        {
            // Any separating axis ends the test early; the comparisons are strict, so boxes that
            // only touch at an edge count as intersecting.
            if (box1.YMax < box2.YMin) return false;
            if (box1.YMin > box2.YMax) return false;
            if (box1.XMax < box2.XMin) return false;
            if (box1.XMin > box2.XMax) return false;

            // If you get here, a collision occured...
            return true;
        }

        /// <summary>
        /// All four edges are inclusive, so a point on the border is a hit.
        /// </summary>
        private bool PointInBoxRegion(PointF pnt, RegionBounds region)
        {
            bool bHit = false;
            if (pnt.X >= region.XMin && pnt.X <= region.XMax &&
                pnt.Y >= region.YMin && pnt.Y <= region.YMax)
            {
                bHit = true;
            }
            return bHit;
        }

        /// <summary>
        /// Takes a screen coordinate (in pixel terms) and maps it to
        /// Scene World Coordinates and seeks out any item in the scene that
        /// was "Hit" or the Object graphical boundary includes the "Hit"...
        /// </summary>
        /// <param name="x">X of the point clicked or under mouse...</param>
        /// <param name="y">Y of the point clicked or under mouse...</param>
        /// <returns>true if any graphical object hit otherwise false; m_hitList will contain any Scene Graphical Object (BaseObject) in Scene that contains point or was "Hit"</returns>
        public bool HitTest(int x, int y)
        {
            bool bHit = false;
            // GetViewMatrix builds a new matrix on each call, so inverting it here leaves the
            // stored matrices unchanged.
            Matrix vm = GetViewMatrix();

            vm.Invert();
            PointF[] pntCoordinates = new PointF[] { new PointF(x, y) };
            vm.TransformPoints(pntCoordinates);
            Debug.WriteLine(string.Format("({0},{1}) => ({2},{3})", x, y, pntCoordinates[0].X, pntCoordinates[0].Y));
            // Every object whose box contains the point is added, in list order, not just the
            // topmost one.
            m_hitList.Clear();
            foreach (CBaseGraphicalObject obj in m_objects)
            {
                // RectangleF.Contains excludes the right and bottom edges. Inactive objects can be
                // hit too, while Paint skips them.
                if (obj.BoundingBox.Contains(pntCoordinates[0]))
                {
                    Debug.WriteLine(obj.Name);
                    m_hitList.Add(obj);
                    bHit = true;
                }
            }
            return bHit;
        }

        /// <summary>
        /// Combines the clipping-region and viewport matrices with a centring translation; each
        /// call returns a new Matrix that the caller owns.
        /// </summary>
        public Matrix GetViewMatrix()
        {
            Matrix mtx = new Matrix();

            // Multiply defaults to MatrixOrder.Prepend, so the order of these calls fixes the
            // composition, and swapping them changes the result.
            mtx.Reset();
            mtx.Multiply(m_clippingRegionMtx);
            mtx.Multiply(m_viewPortMtx);

            Matrix mt = new Matrix();
            mt.Reset();
            // The translation is the negated viewport centre, e.g. XMin 0 and Width 400 give -200.
            mt.Translate(-m_viewPort.XMin - m_viewPort.Width / 2.0f,
                -m_viewPort.YMin - m_viewPort.Height / 2.0f);

            mtx.Multiply(mt);

            return mtx;
        }


        /// <summary>
        /// Calculats the World-Coordinate 'S' of the input 
        /// point 'pnt'...
        /// </summary>
        /// <param name="pnt">World Coordinate</param>
        /// <returns>Screen Coordinate</returns>
        public PointF GetWorldToScreen(PointF pnt)
        {
            PointF spnt;
            Matrix vm = new Matrix();

            vm = GetViewMatrix();

            PointF[] pntCoordinates = new PointF[] { pnt };
            vm.TransformPoints(pntCoordinates);

            spnt = pntCoordinates[0];

            return spnt;
        }

        /// <summary>
        /// Given a World Coordinate Rectangle, 
        /// calculates Screen Coordinate Rectangle
        /// </summary>
        /// <param name="rc">World Rectangle</param>
        /// <returns>Screen Rectangle</returns>
        public RectangleF GetWorldToScreen(RectangleF rc)
        {
            // The location is mapped as a point and the size as a vector, so translation never
            // shifts the width or height; a negative scale yields a negative size.
            Matrix vm = new Matrix();

            vm = GetViewMatrix();

            PointF[] loc = new PointF[] { rc.Location };
            // xlatedLoc is the same array as loc, and TransformPoints overwrites it in place.
            PointF[] xlatedLoc = loc;
            vm.TransformPoints(xlatedLoc);

            PointF[] size = new PointF[] { new PointF(rc.Width, rc.Height) };
            PointF[] xlatedSize = size;
            vm.TransformVectors(xlatedSize);

            RectangleF srect = new RectangleF(xlatedLoc[0].X,
                xlatedLoc[0].Y,
                xlatedSize[0].X,
                xlatedSize[0].Y);

            return srect;
        }

        /// <summary>
        /// Given a World Coordinate Size "pair", i.e. "Width" and "Height"
        /// translates that input for a function body to call...
        /// </summary>
        /// <param name="ds">World Size</param>
        /// <returns>Screen Size</returns>
        public SizeF GetWorldToScreen(SizeF ds)
        {
            Matrix vm = new Matrix();

            vm = GetViewMatrix();

            // TransformVectors ignores the translation part, so only scale and rotation reach the
            // size.
            PointF[] size = new PointF[] { new PointF(ds.Width, ds.Height) };
            vm.TransformVectors(size);

            SizeF sds = new SizeF(size[0].X, size[0].Y);

            return sds;
        }

        /// <summary>
        /// Loads all objects and creates the Brushes and Pens
        /// needed to perform the drawing operations.
        /// </summary>
        public void Load()
        {
            // AddObject already loads each object as it is added.
            foreach (CBaseGraphicalObject obj in m_objects)
            {
                obj.Load();
            }
        }

        /// <summary>
        /// Unloads all objects, disposing of their drawing tools,
        /// and removes them from the list...
        /// </summary>
        public void Unload()
        {
            // This also empties the list, so afterwards Find returns null and Load has nothing to
            // reload.
            foreach (CBaseGraphicalObject obj in m_objects)
            {
                obj.Unload();
            }
            m_objects.Clear();
        }

        /// <summary>
        /// Responsible for changing an object's position in 
        /// "World-Coordinates", i.e. it "advances" the object's position
        /// in a straight-line by calculating the World-Coordinates internally...
        /// )
        /// </summary>
        /// <param name="f_time">Milliseconds advancing to on next animation</param>
        public void Animate(float f_time)
        {
            // f_time is passed unchanged to every object.
            foreach (CBaseGraphicalObject obj in m_objects)
            {
                obj.Animate(f_time);
            }

            // Notify the outside world of the "New Frame..."
            if (m_fnPostAnimationFramePtr != null)
            {
                // Skips the callback once the control's handle is gone, such as during
                // HandleDestroyed.
                if (m_drawingControl.IsHandleCreated)
                {
                    m_fnPostAnimationFramePtr();
                }
            }
        }

        private void m_animation_Render(object sender, EventArgs e)
        {
            try
            {
                // 300 matches the 300 ms sleep in m_animation_Update.
                Animate(300);
            }
            catch (Exception ee)
            {
                // A failing frame is logged and swallowed, so the command is still re-queued
                // below.
                Debug.WriteLine(ee.ToString());
            }

            // Re-queuing itself after each render keeps the animation looping; without this it
            // runs only once.
            m_commandHandler.AddCommand(m_animation);
        }

        private void m_animation_Update(object sender, EventArgs e)
        {
            // This sleep sets the wait between frames that the 300 passed to Animate assumes.
            Thread.Sleep(300);
        }

        void m_commandHandler_OnHandlerIdle(object sender, EventArgs e)
        {
        }

        public void Paint(Graphics gr)
        {
            Matrix mtx = GetViewMatrix();
            // Any transform already on gr is replaced by the view matrix.
            gr.ResetTransform();
            gr.Transform = mtx;
            foreach (CBaseGraphicalObject obj in m_objects)
            {
                if (obj.Active)
                {
                    obj.Paint(gr);
                }
            }
        }
	}
}
