using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Windows.Forms;

namespace CustomUIControls1.utils
{
    #region CImage Class
    /** def: This class extends the CBaseGraphicalObject class and is used for
     * drawing/animating images (jpg, gif, etc) in the panel's client area.  Note that if
     * you use a GIF with a transparency, the PictureBos control, with a transparency and an
     * opaque background will act as if the background behind it is a
     * nice gray color.
     * Also note that if you reuse an animated image iver and over again
     * you need to make sure that the animated image is being stopped before you load
     * and animate the image.
     */
    public class CImage : CBaseGraphicalObject,IDisposable
    {
        #region class members
        protected Bitmap m_bmp;     // a Bitmap object loaded from a GIF/other image file
        protected bool m_isAnimating;   // true if bmp has been loaded and it contains an animated image (animated gif's loaded and bmp.CanAnimate()==true only!)
        private bool m_disposed;        // true once the object has been disposed
        #endregion

        #region constructors
        /** def: Default constructor.
         */
        public CImage()
        {
            m_isAnimating = false;
            m_bmp = null;
            m_disposed = false;
        }
        /** def: Constructor taking the image to draw.
         * pre: bmp; the image to use
         */
        public CImage( Bitmap bmp )
        {
            m_isAnimating = false;
            Image = bmp;        // call the property to handle it
        } //CImage()
        #endregion

        #region dtors
        /** def: Dtor.
         */
        ~CImage()
        {
            Dispose( true );
        }
        /** def: Dispose method.
         * pre: 
         * post: Image=null;
         */
        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }
        /** def: Internal Dispose method.
         * pre: 
         * post: m_disposed==true;
         * NOTE: User Code: Catches exceptions in member function code.
         */
        private void Dispose( bool disposing )
        {
            try
            {
                // Calling Dispose again does nothing.
                if( !m_disposed )
                {
                    if( disposing )
                    {
                        if( m_bmp != null && m_isAnimating )
                        {
                            ImageAnimator.StopAnimate( m_bmp, new EventHandler( FrameChanged ) );
                            m_isAnimating = false;
                        }
                        if( m_bmp != null ) m_bmp.Dispose();     // clean up bitmap data
                        m_bmp = null;
                    }
                    m_disposed = true;
                }
            }
            catch( Exception e )
            {
                // Errors are swallowed here because this also runs from the finalizer, where an
                // escaping exception would end the process.
                Debug.WriteLine( "Exception thrown disposing object:" );
                Debug.WriteLine( e.Message );
            }
        }
        #endregion

        #region public properties
        /** def: Public accessor to get/set the IsAnimating property.  This property determines if the image is to
         * do animation at all or just draw a static image.
         * pre: None
         * post: Sets/gets the m_isAnimating property.
         */
        public bool IsAnimating
        {
            get
            {
                return m_isAnimating;
            }
            set
            {
                // The animator subscription is stopped or started to follow the flag.
                if( m_bmp != null && m_isAnimating && !value )
                    ImageAnimator.StopAnimate( m_bmp, new EventHandler( FrameChanged ) );
                else if( m_bmp != null && !m_isAnimating && value && ImageAnimator.CanAnimate( m_bmp ) )
                    ImageAnimator.Animate( m_bmp, new EventHandler( FrameChanged ) );
                m_isAnimating = value;
            }
        }
        /** def: Public accessor to get/set the physical image.  The setter will also try and animate the image
         * right away (and stop the old image from animating if it's already animating).
         * pre: None
         * post: Sets/gets the image.  Setting will animate the image also if need be.
         */
        public Bitmap Image
        {
            get
            {
                return m_bmp;
            }
            set
            {
                // First, shut off the old bitmap, if there was one
                if( m_bmp != null && m_isAnimating )
                {
                    // A new delegate still removes the subscription made in Animate, because
                    // delegates to the same method on the same instance compare equal.
                    ImageAnimator.StopAnimate( m_bmp, new EventHandler( FrameChanged ) );
                }
                if (m_bmp != null) m_bmp.Dispose();    // must be AFTER the ImageAnimator.StopAnimate call...big errors if you do otherwise.
                m_bmp = null;

                // The object takes ownership of the new bitmap and disposes it on the next set or
                // in Dispose.
                m_bmp = value;
                if(m_bmp != null)
                {
                    if ( ImageAnimator.CanAnimate( m_bmp ) )
                    {
                        ImageAnimator.Animate( m_bmp, new EventHandler( FrameChanged ) );
                        // Unload, Dispose and this setter call StopAnimate only when this flag is
                        // true.
                        m_isAnimating = true;
                    }
                    else
                    {
                        m_isAnimating = false;
                    }
                }
                else
                {
                    m_isAnimating = false;
                }
            }
        }
        #endregion

        #region callback functions
        /** def: Event handler callback function that gets called by the ImageAnimator.Animate method on
         *       whatever (millisecond) interval the image is animated according to the metadata encoded
         *       in the image.
         * pre: the image is an animated image
         * post: 
         */
        private void FrameChanged( Object sender, EventArgs args )
        {
            // Frames that arrive before a scene manager or drawing control is attached are
            // dropped.
            if (null == m_sceneMgr) return;
            if (null == m_sceneMgr.DrawingControl) return;
            // ImageAnimator raises FrameChanged on its own thread, so this handler only asks the
            // control to repaint and leaves frame changes to Paint.
            m_sceneMgr.DrawingControl.Invalidate();    // USE THIS ONE FOR ANIMATING GIFS
        }
        #endregion

        #region public functions
        /** def: This function 'unloads' the image - we use it to shut down the animating images.
         *       Static images don't need to call this.
         * pre: 
         * post: 
         */
        public override void Unload()
        {
            if (m_bmp != null && m_isAnimating)     // if we got something loaded in & an animating image...
            {
                ImageAnimator.StopAnimate(m_bmp, new EventHandler(FrameChanged));   // Shut down animation attempts by host
                // The bitmap stays loaded, and Paint keeps drawing whatever frame it last showed.
                m_isAnimating = false;
            }
        }
        /** def: Draws the image into its bounding box for on-screen painting/drawing purposes.
         * pre: None
         * post: None
         */
        public override void Paint( Graphics gr )
        {
            if (null == m_bmp) return;  // no image?  get out!
            
            PointF ulPt = new PointF( m_boundingBox.X, m_boundingBox.Y );
            PointF lrPt = new PointF( m_boundingBox.X + m_boundingBox.Width, m_boundingBox.Y + m_boundingBox.Height );
            // The picture is stretched to the box without keeping its aspect ratio. For example, a
            // box at (10,20) sized 100x50 gives corners (10,20) and (110,70), so the image is
            // drawn 100x50.
            RectangleF rc = new RectangleF( ulPt, new SizeF(lrPt.X-ulPt.X,lrPt.Y-ulPt.Y) );
            if( m_isAnimating )
            {
                // Paint advances the bitmap to its current frame. FrameChanged only requests the
                // repaint, so without this call every repaint would show the same frame.
                ImageAnimator.UpdateFrames( m_bmp );
            }
            gr.DrawImage( m_bmp, rc );
        }
        #endregion
    } // class
    #endregion
} // namespace
