/*
 * Shows a borderless, always-on-top balloon window that fades in and can fade out and close once
 * the cursor leaves it. Init resets opacity to zero, sets the appearing state and starts
 * AnimateTimer. Each OnTimer_AnimateForm tick raises Opacity toward _maxOpacity; when the fade
 * effect is on, CheckMouseState switches between appearing and fading out until the time limit
 * runs out and CloseThisForm runs. The pin button stops and restarts the same timer, which freezes
 * the animation. OnPaint fills a rounded rectangle with the brush built in Init or by
 * ColorBalloon, and OnResize keeps the exit and pin controls at the right edge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer
{
    public partial class Form_HoverWindowBaseForm : Form
    {
        #region Designer Controls
        protected Timer AnimateTimer;
        protected Label ExitLabel;
        protected LinkLabel linkLabel1;
        protected ToolTip toolTip1;
        protected PictureBox PinnedButton;
        #endregion

        public Form_HoverWindowBaseForm()
        {
            InitializeComponent();
        }

        #region Public Properties
        public string LinkTitle
        {
            get { return linkLabel1.Text; }
            set { linkLabel1.Text = value; }
        }
        #endregion

        #region Animation Machine

        // A State machine is used for the periodic animation
        protected enum StateEnums {enNone, enAppearing, enFullyVisible, enFadingOut, enClosed} ;
        /// <summary>
        /// Stays enNone until Init sets enAppearing; after that the timer moves it between
        /// appearing, fully visible, fading out and closed.
        /// </summary>
        protected StateEnums m_currentState = StateEnums.enNone;

        // Animation Constants
        protected float constMaxOpacity = 0.75F;
        /// <summary>
        /// Milliseconds per tick. The tick handler reads the interval back and uses it as the time
        /// step for both fade-in and fade-out.
        /// </summary>
        protected int constAnimInterval = 50;               // In milliseconds

        // Used to dynamically decrease the opacity (fade and close a la Firefox)
        protected bool m_fadeAndCloseEffect = false;
        /// <summary>
        /// Total fade-out duration in milliseconds. It is compared against
        /// m_fadeAndCloseCurrentTime, which grows by one interval per fading tick and is reset
        /// whenever the cursor returns.
        /// </summary>
        protected float m_fadeAndCloseTimeLimit = 0F;
        protected float m_fadeAndCloseCurrentTime = 0F;

        /// <summary>
        /// Kept across Init calls. Init and OnClickPinned pick the pin image from it, and while it
        /// is true the animation timer is stopped.
        /// </summary>
        protected bool _bPinned = false;

        #endregion

        #region Protected Properties
        protected string _Units = null;
        protected Color _colorBalloon = Color.DarkGray;
        /// <summary>
        /// Both gradient ends use _colorBalloon, so the fill is solid. Init and ColorBalloon
        /// rebuild it and CloseThisForm disposes it; it stays null until one of the first two runs.
        /// </summary>
        protected System.Drawing.Drawing2D.LinearGradientBrush _colorBalloonBrush = null;
        /// <summary>
        /// Set only by Init in this class; while it is false, timer ticks return without changing
        /// anything.
        /// </summary>
        protected bool _animate;
        protected float _maxOpacity;
        #endregion

        #region Public Interface
        /// <summary>
        /// Starts the timer and creates the brush that painting needs. fadeAndCloseTimeLimit is in
        /// milliseconds. With fadeAndCloseEffect false, the window stops animating once fully
        /// visible and stays open.
        /// </summary>
        public virtual void Init(bool fadeAndCloseEffect, float fadeAndCloseTimeLimit)
        {
            this.Opacity = 0.0;
            m_currentState = StateEnums.enAppearing;
            m_fadeAndCloseEffect = fadeAndCloseEffect;
            m_fadeAndCloseTimeLimit = fadeAndCloseTimeLimit;
            m_fadeAndCloseCurrentTime = 0F;
            _maxOpacity = constMaxOpacity;
            PinnedButton.BackgroundImage = CustomUIControls1.CustomTheme.GetPinnedImage(_bPinned);
            PinnedButton.BackgroundImageLayout = ImageLayout.None;
            linkLabel1.BackColor = _colorBalloon;
            _colorBalloonBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
                        new Point(0, 0),
                        new Point(this.Width, this.Height),
                        _colorBalloon, _colorBalloon);

            _animate = true;
            AnimateTimer.Enabled = true;
            AnimateTimer.Interval = constAnimInterval;
            AnimateTimer.Start();
        }

        #endregion
        #region Private

        /// <summary>
        /// With the 50 ms interval, appearing adds 0.05 opacity per tick and reaches 0.75 after 15
        /// ticks (750 ms); the next tick marks the window fully visible. Without the fade effect,
        /// that tick stops the timer. With it, every later tick rechecks the cursor, so moving back
        /// into the window during a fade-out returns it to appearing and ramps opacity back up.
        /// </summary>
        protected void OnTimer_AnimateForm(object sender, EventArgs e)
        {
            // Treats the configured interval as the elapsed time instead of measuring it, so late
            // ticks slow the animation down rather than skipping ahead.
            float miliseconds1 = AnimateTimer.Interval;
            if (!_animate)
                return;
            if (m_currentState == StateEnums.enAppearing)
            {
                if (Opacity < _maxOpacity)
                {
                    Opacity = Math.Min(_maxOpacity, Opacity + (miliseconds1 / 1000D));
                }
                else
                    m_currentState = StateEnums.enFullyVisible;
            }

            if (!m_fadeAndCloseEffect && m_currentState == StateEnums.enFullyVisible)
            {
                AnimateTimer.Stop();
            }
            else
            {
                if (m_fadeAndCloseEffect &&
                    (m_currentState == StateEnums.enFullyVisible || m_currentState == StateEnums.enFadingOut))
                {
                    CheckMouseState();
                }

                if (m_currentState == StateEnums.enFadingOut)
                {
                    m_fadeAndCloseCurrentTime += miliseconds1;
                    // Lowers opacity so it goes from constMaxOpacity to zero over the limit: with
                    // a 1000 ms limit, each 50 ms tick subtracts 0.0375 and opacity reaches zero
                    // after 20 ticks.
                    Opacity = Opacity - (miliseconds1 / m_fadeAndCloseTimeLimit * constMaxOpacity);
                    // The test is strictly greater, so with a 1000 ms limit the form closes on the
                    // 21st fading tick (1050 ms); with a limit of zero, the first fading tick
                    // closes it.
                    if (m_fadeAndCloseCurrentTime > m_fadeAndCloseTimeLimit)
                    {
                        m_currentState = StateEnums.enClosed;
                        AnimateTimer.Stop();
                        CloseThisForm();
                    }
                }
                // Repaints the balloon and its child controls on every animated tick.
                this.Update();
                this.Invalidate(true);
            }
        }

        #endregion
        #region Local Utilities
        /// <summary>
        /// Builds the window's screen rectangle from Location and size; the comparisons count the
        /// right and bottom edges as inside. A cursor outside starts the fade-out; a cursor inside
        /// restarts the fade-in and resets the elapsed fade time.
        /// </summary>
        protected void CheckMouseState()
        {
            Point mouse = Cursor.Position;
            Rectangle windowRect = new Rectangle();
            windowRect.X = Location.X;
            windowRect.Y = Location.Y;
            windowRect.Width = this.Width;
            windowRect.Height = this.Height;
            if (mouse.X < windowRect.X || mouse.X > windowRect.X + windowRect.Width || mouse.Y < windowRect.Y || mouse.Y > windowRect.Y + windowRect.Height)
            {
                m_currentState = StateEnums.enFadingOut;
            }
            else
            {
                m_currentState = StateEnums.enAppearing;
                m_fadeAndCloseCurrentTime = 0F;
            }
        }

        #endregion
        #region Private Properties
        protected Color ColorBalloon
        {
            get { return _colorBalloon; }
            // Disposes the old brush before replacing it, sizes the new one to the current Width
            // and Height, then repaints.
            set
            {
                _colorBalloon = value;
                if (_colorBalloonBrush != null)
                {
                    _colorBalloonBrush.Dispose();
                }

                _colorBalloonBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
                    new System.Drawing.Point(0, 0),
                    new System.Drawing.Point(this.Width, this.Height),
                    _colorBalloon, _colorBalloon);

                this.Update();
                this.Invalidate(true);
            }
        }

        protected float MaxOpacity
        {
            set
            {
                // Values above 1 fall back to constMaxOpacity; any value at or below 1 is stored
                // as given.
                if (value <= 1F)
                    _maxOpacity = value;
                else
                    _maxOpacity = constMaxOpacity;
            }
        }
        #endregion
        #region Protected Utilities
        /// <summary>
        /// Centers the window horizontally on x and puts y one third of the way down. A 445 by 444
        /// window placed at (500, 300) gets Left 278 and Top 152.
        /// </summary>
        protected void SetPosition(int x, int y)
        {
            this.Left = x - (this.Width / 2);
            this.Top = y - (this.Height / 3);
            this.Invalidate();
        }
        #endregion
        #region Private Painting

        /// <summary>
        /// Diameter of the corner arcs used by PaintBackground; defaults to 10.
        /// </summary>
        private int constRadius = 10;
        public int RadiusRectangle
        {
            // Clamps the value to 5..25: 3 becomes 5, 12 stays 12 and 40 becomes 25.
            set
            {
                if (value < 5)
                    constRadius = 5;
                else if (value < 25)
                    constRadius = value;
                else
                    constRadius = 25;
            }
        }

        /// <summary>
        /// Fills a rounded rectangle inset by triLeftRight on the left and right and by
        /// triTopHeight at top and bottom, with corner arcs of constRadius diameter joined by
        /// straight edges. For a 445 by 444 client with radius 10, the shape spans x 10 to 435 and
        /// y 10 to 434.
        /// </summary>
        protected void PaintBackground(PaintEventArgs e)
        {
            Rectangle client = this.ClientRectangle;
            Graphics g = e.Graphics;
            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                int triLeftRight = 10;
                int triTopHeight = 10;

                int iL = client.Left;
                int iT = client.Top;
                int iW = client.Width - (constRadius * 2);
                int iTop = client.Top + triTopHeight;
                int iH = client.Height - triTopHeight;

                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

                int xLeft = client.Left +triLeftRight;
                int xTop = triTopHeight + (constRadius/2);
                int xRight = client.Width - triLeftRight;

                Point[] points2 = 
                    new Point[]
                    {
                        // 0
                        new Point(xLeft, client.Top + triTopHeight),
                        // 1
                        new Point(xLeft + (constRadius/2), client.Top + triTopHeight),
                        // 2
                        new Point(xRight - (constRadius/2), client.Top + triTopHeight),
                        // 3
                        new Point(xRight - constRadius, client.Top + triTopHeight),
                        // 4
                        new Point(xRight,client.Top + triTopHeight + (constRadius/2)),
                        // 5
                        new Point(xRight, client.Height - triTopHeight - (constRadius/2)),
                        // 6
                        new Point(xRight - constRadius, client.Height - triTopHeight - constRadius),
                        // 7
                        new Point(xRight - (constRadius/2), client.Height - triTopHeight),
                        // 8
                        new Point(xLeft + (constRadius/2), client.Height - triTopHeight),
                        // 9
                        new Point(xLeft, client.Height - triTopHeight - constRadius)
                    };

                path.AddArc(points2[0].X, points2[0].Y, constRadius, constRadius, 180, 90);
                path.AddLine(points2[1], points2[2]);
                path.AddArc(points2[3].X, points2[3].Y, constRadius, constRadius, 0, -90);
                path.AddLine(points2[4], points2[5]);
                path.AddArc(points2[6].X, points2[6].Y, constRadius, constRadius, 90, -90);
                path.AddLine(points2[7], points2[8]);
                path.AddArc(points2[9].X, points2[9].Y, constRadius, constRadius, 90, 90);

                // Until Init or ColorBalloon has created the brush it is null, so FillPath throws
                // and the catch below leaves the background unpainted.
                g.FillPath(_colorBalloonBrush, path);
            }
            catch
            {
                // prevent Conditions during Debugger
            }
        }
        #endregion
        #region Events
        protected void OnPaint(object sender, PaintEventArgs e)
        {
            PaintBackground(e);
        }

        protected void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Called both by the exit label and when the fade-out time runs out. It stops the timer,
        /// disposes the brush, then closes the form and disposes it right away.
        /// </summary>
        protected void CloseThisForm()
        {
            AnimateTimer.Stop();
            if (_colorBalloonBrush != null)
                _colorBalloonBrush.Dispose();
            Close();

            this.Dispose(true);
            GC.Collect();
        }

        /// <summary>
        /// Wired to both the title link and the form's own MouseDown; passes the window handle and
        /// the pressed button to WinGDI32Class.MoveBorderlessDialog.
        /// </summary>
        protected void OnMouseDownLink(object sender, MouseEventArgs e)
        {
            WinGDI32.WinGDI32Class.MoveBorderlessDialog(this.Handle, e.Button);
        }

        protected void OnClickCloseForm(object sender, EventArgs e)
        {
            CloseThisForm();
        }

        protected void OnMouseLeaveExit(object sender, EventArgs e)
        {
            ExitLabel.ForeColor = Color.Black;
            this.Invalidate();
        }

        protected void OnMouseEnterExit(object sender, EventArgs e)
        {
            ExitLabel.ForeColor = Color.Orange;
        }

        /// <summary>
        /// Pinning stops AnimateTimer, which freezes opacity and skips the cursor check, so the
        /// window does not fade out. Unpinning restarts the timer from the current state.
        /// </summary>
        protected void OnClickPinned(object sender, EventArgs e)
        {
            if (_bPinned)
            {
                _bPinned = false;
                AnimateTimer.Start();
            }
            else
            {
                _bPinned = true;
                AnimateTimer.Stop();
            }
            PinnedButton.BackgroundImage = CustomUIControls1.CustomTheme.GetPinnedImage(_bPinned);
        }

        protected void OnPopupToolTip(object sender, PopupEventArgs e)
        {
            this.Invalidate();
        }
        
        /// <summary>
        /// Keeps the exit label 35 px from the right edge and the pin 5 px to its left: at width
        /// 445 the label sits at 410 and, being 17 wide, the pin sits at 388.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            ExitLabel.Left = this.Width - 35;
            PinnedButton.Left = ExitLabel.Left - ExitLabel.Width - 5;
        }


        #endregion
    }
}
