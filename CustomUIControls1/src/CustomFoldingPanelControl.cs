/*
 * Draws a collapsible panel as a rounded, filled box with a caption, and folds it between a
 * minimum height and the height it had after designer setup when its toggle button is pressed.
 * Panels can be linked into a chain through AddChildControl: each resize places the linked panel
 * directly under this one and has it resize in turn, so a column of panels restacks after any
 * fold. Painting goes through an offscreen bitmap that is recreated on load and on every resize,
 * and each paint shows or hides the hosted controls to match the expanded flag. The toggle
 * button's picture is swapped among four list images according to that flag and whether the button
 * is pressed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace CustomUIControls1
{
    public partial class CustomFoldingPanelControl : UserControl
    {
        // Fields 
        public const string publicNameType = "CustomFoldingPanelControl";
        /// <summary>
        /// Collapsed height in pixels; copied into m_panelSizeMin by the constructor and used by
        /// ResizeWindow and ToggleCollapsePanelSize when the panel is folded.
        /// </summary>
        public const int constPanelHeightMin = 40;
        public const int constTopBottomMargin = 25;
        public const int constMarginsAll = 5;
        public const int constTopBtnY = constMarginsAll;
        public const int constBtnDim = 25;
        public const int constBottomMargin = constMarginsAll;

        /// <summary>
        /// The gel box starts 5 pixels in from the top-left corner, the same inset used for the
        /// button's top.
        /// </summary>
        public const int constGelTop = constMarginsAll;
        public const int constGelLeft = constMarginsAll;
        // Pictures shown are, in order:
        //      0    colapse_highlighted.bmp
        //      1    colapse_pressed.bmp
        //      2    expand_highlighted.bmp
        //      3    expand_pressed.bmp

        // .............................................................
        // Private Method Fields
        // .............................................................
        protected internal System.Windows.Forms.Button btnExpandCollapse;
        /// <summary>
        /// Holds the four button pictures listed above; the constructor shows index 0 first.
        /// </summary>
        private System.Windows.Forms.ImageList btnImageList;
        private System.Windows.Forms.ToolTip btnTooltip;

        private Color m_panelBackColor;
        private Color m_panelGelBoxBackColor = Color.AliceBlue;

        private Brush m_gelBoxBrush;
        private Brush m_backColorFillBrush;
        /// <summary>
        /// Folded and expanded heights; ResizeWindow and ToggleCollapsePanelSize choose between
        /// them by m_panelExpanded.
        /// </summary>
        private int m_panelSizeMin;
        private int m_panelHeightMax;
        private int m_gelMaxHeight;
        private int m_btnTopY;
        /// <summary>
        /// Current fold state; read by the paint path to show or hide hosted controls and by the
        /// image selectors.
        /// </summary>
        private bool m_panelExpanded;

        private System.Drawing.Font TextFont = new System.Drawing.Font("Arial",
                                        10, FontStyle.Regular, GraphicsUnit.Point, 0);
        private string m_PanelText;
        private int m_foldedPosition;
        /// <summary>
        /// Set by the preceding panel's AddChildControl, linking the chain backward.
        /// </summary>
        protected CustomFoldingPanelControl m_ParentControl = null;
        private CustomFoldingPanelControl m_ChildControl = null;
        /// <summary>
        /// Offscreen bitmap the size of the control; DrawGelBoxes draws into it and OnPaint copies
        /// the invalid part to screen. Recreated in OnLoad and on every ResizeWindow so its size
        /// follows the panel.
        /// </summary>
        private Bitmap BackBuffer;
        /// <summary>
        /// Reference to the parent's background image last copied, so OnPaint copies again only
        /// when the parent switches to a different image object.
        /// </summary>
        private Image m_hostBackgroundImage = null;
        //.............................................................
        //  Constructor
        //.............................................................
        public CustomFoldingPanelControl()
        {
            InitializeComponent();

            // initialze the size fields
            m_panelSizeMin = constPanelHeightMin;
            // The designer size is 280 by 97, so the expanded height becomes 97 and m_gelMaxHeight
            // 97 - 25 - 5 = 67.
            m_panelHeightMax = this.Height;
            m_gelMaxHeight = m_panelHeightMax - constTopBottomMargin - constMarginsAll;


            // setup the toggle expand collapse button
            m_btnTopY = constTopBtnY;
            btnExpandCollapse.Top = m_btnTopY;
            btnExpandCollapse.Width = constBtnDim;
            btnExpandCollapse.Height = constBtnDim;
            // Starts with image 0, the collapsed highlighted picture, matching the folded state
            // applied just below.
            btnExpandCollapse.BackgroundImage = btnImageList.Images[0];


            // call property to make panel size match expanded state
            this.ExpandedPanel = false;
        }

        public CustomFoldingPanelControl AddChildControl
        {
            get { return m_ChildControl; }
            // Also stores this panel as the new child's parent, so the two are linked both ways;
            // passing null clears only the forward link.
            set
            {
                m_ChildControl = value;
                if (m_ChildControl != null)
                    m_ChildControl.m_ParentControl = this;
            }
        }

        public int FoldedTopPosition
        {
            get { return m_foldedPosition; }
            set { m_foldedPosition = value; }
        }

        public int TopPosition
        {
            get{ return this.Top; }
            set { this.Top = value; }
        }


        public string PanelNameText
        {
            set { m_PanelText = value; }
            get { return m_PanelText; }
        }

        public string PublicNameType
        {
            get { return publicNameType; }
        }

        /// <summary>
        /// Write-only; setting it applies the new height at once through ResizeWindow, which also
        /// restacks any linked panels. Read the state back with IsExpanded.
        /// </summary>
        public bool ExpandedPanel
        {
            set
            {
                m_panelExpanded = value;
                ResizeWindow();
            }
        }


        //----------------------------------------
        // IsExpanded
        //----------------------------------------
        public bool IsExpanded
        {
            get { return m_panelExpanded; }

        } //end IsExpanded

        //-------------------------------------------------------------
        //  PanelSizeMax
        //-------------------------------------------------------------
        public int PanelSizeMax
        {
            get { return m_panelHeightMax; }

        }

        //-------------------------------------------------------------
        //  PanelSizeMin
        //-------------------------------------------------------------
        public int PanelSizeMin
        {
            get { return m_panelSizeMin; }
            // A new minimum takes effect at the next ResizeWindow or toggle; the current height is
            // not changed here.
            set { m_panelSizeMin = value; }
        }

        //
        // ColorPanelBack
        // 
        public Color ColorPanelBack
        {
            get { return m_panelBackColor; }
            set { m_panelBackColor = value; }
        }

        //
        // ColorGelBox
        //
        public Color ColorGelBox  // easiest way to create uniform colored GelBox
        {
            // Read into the gel box brush only in OnLoad, so set it before the control loads;
            // OnLoad also applies it to hosted controls' BackColor.
            get { return m_panelGelBoxBackColor; }
            set { m_panelGelBoxBackColor = value; }
        } // end ColorGelBox
        //----------------------------------------
        // OnPaint - redraw control
        //----------------------------------------
        private void OnPaint(object sender, PaintEventArgs e)
        {
            // The copy is tiled behind the panel so the area around the rounded box matches the
            // host. Comparing by reference means a new image object on the parent triggers a fresh
            // copy, and the previous copy is disposed after the swap.
            if (this.Parent.BackgroundImage != null && this.Parent.BackgroundImage != m_hostBackgroundImage)
            {

                this.BackgroundImageLayout = ImageLayout.Tile;
                Image oldImage = this.BackgroundImage;
                m_hostBackgroundImage = this.Parent.BackgroundImage;
                this.BackgroundImage = new Bitmap(m_hostBackgroundImage);
                if (oldImage != null)
                    oldImage.Dispose();
            }

            // Draw into the offscreen bitmap, then copy only the clip rectangle to the screen,
            // using it as both source and destination since the bitmap matches the control's size.
            Graphics g = Graphics.FromImage(BackBuffer);
            SetupBrushGradients(this.ClientRectangle);
            DrawGelBoxes(ref g);
            e.Graphics.DrawImage(BackBuffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);

            // Each paint shows or hides hosted controls to match the fold state.
            RedrawChildControls();
        }

        //.............................................................
        // private voids
        //.............................................................
        private void SetupBrushGradients(Rectangle rt)
        {
        }

        //----------------------------------------
        // ResizeWindow  
        // 
        // Essential to be sure that the surrounding panel
        // and its child controls are all properly sized when
        // folding/expanding
        //----------------------------------------
        public void ResizeWindow()
        {
            // Chooses the height from the fold flag: collapsed gives 40 unless PanelSizeMin was
            // changed, expanded gives the height captured in the constructor.
            uint h = (uint)((!m_panelExpanded) ? m_panelSizeMin: m_panelHeightMax);

            this.ClientSize = new Size(this.Width, (int)h);

            BackBuffer = new Bitmap(this.Width, this.Height);

            // ask child control to resize itself
            if (m_ChildControl != null)
            {
                // Places the linked panel directly under this one: with Top 10 and Height 40, the
                // child moves to 50. Its own ResizeWindow then moves its child, so the whole chain
                // restacks.
                m_ChildControl.Top = this.Top + this.Height;
                m_ChildControl.ResizeWindow();
                m_ChildControl.Update();
                m_ChildControl.Invalidate();
            }

            // Passing true invalidates hosted controls as well.
            this.Invalidate(true);
        }

        //.............................................................
        // DrawGelBoxes
        //.............................................................
        private void DrawGelBoxes(ref Graphics g)
        {
            int w, h;

            ExtendedGraphics eg = new ExtendedGraphics(g);
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Worked example: a 280 by 40 panel gives a box at (5,5) of 265 by 30, leaving 10
            // pixels free on the right and 5 below.
            h = this.Height - 10;
            int x = constGelLeft;
            int y= constGelTop;
            w = this.Width - x - 10;
           
            // Drawing is limited to the same clip as the source Graphics; fill and outline share
            // the corner argument so the border follows the filled shape, and the caption is drawn
            // at the box's top-left corner.
            eg.Graphics.Clip = g.Clip;
            eg.FillRoundRectangle(m_gelBoxBrush,
            x, y,
                w, h, 10);
            eg.DrawRoundRectangle(Pens.Black, x, y, w, h, 10);
            // add some text
            eg.Graphics.DrawString(m_PanelText,TextFont,Brushes.Black, x, y);


        }

        //.............................................................
        // RedrawChildControls()
        //.............................................................
        private void RedrawChildControls()
        {
            if (this.Controls.Count > 0)
            {
                if (m_panelExpanded)
                {
                    ShowChildControls(true);
                }
                else
                {
                    ShowChildControls(false);
                }
            }
        }

        //.............................................................
        //  ShowChildControls(bool bShow)
        //.............................................................
        private void ShowChildControls(bool bShow)
        {
            for (int i = 0; i < this.Controls.Count; i++)
            {
                // The toggle button and any control named PanelDescriptionText are left visible in
                // both states, so a folded panel can still be expanded.
                if (this.Controls[i].Name.CompareTo("btnExpandCollapse") != 0 &&
                    this.Controls[i].Name.CompareTo("PanelDescriptionText") != 0)
                {
                    if (bShow == false)
                    {
                        this.Controls[i].Hide();
                    }
                    else
                    {
                        this.Controls[i].Show();
                    }
                }
            }
        }

        //
        //  SetChildControlColorsToParent()
        private void SetChildControlColorsToParent()
        {
            // The panel takes the parent's back color, and every hosted control except the toggle
            // button takes the gel box color so it blends into the box.
            this.BackColor = this.Parent.BackColor;
            for (int i = 0; i < this.Controls.Count; i++)
            {
                if (this.Controls[i].Name.CompareTo("btnExpandCollapse") != 0)
                {
                    this.Controls[i].BackColor = m_panelGelBoxBackColor;
                }
            }

        } // end SetChildControlColorsToParent()

        //
        //    OnEnter..()   
        private void OnEnter(object sender, EventArgs e)
        {
        }

        //
        //  OnLoad..()   
        private void OnLoad(object sender, EventArgs e)
        {
            BackBuffer = new Bitmap(this.Width, this.Height);

            // Both gradient ends use the same color, so the box is filled with a single uniform
            // color.
            m_gelBoxBrush = new LinearGradientBrush(this.ClientRectangle,
                         m_panelGelBoxBackColor, m_panelGelBoxBackColor, 0f);

            m_backColorFillBrush = new SolidBrush(m_panelBackColor);

            // With a parent image, the panel shows a tiled copy of it; otherwise it takes the
            // parent's color.
            if (this.Parent.BackgroundImage != null)
            {
                this.BackgroundImageLayout = ImageLayout.Tile;
                this.BackgroundImage = new Bitmap(this.Parent.BackgroundImage);
                RedrawChildControls();
            }
            else // if no backgroundimage set same color as parent
            {
                this.BackColor = this.Parent.BackColor;
            }

            SetChildControlColorsToParent();

            this.Update();
            this.Invalidate(true);
        }

        private void OnBtnEnter(object sender, EventArgs e)
        {
            // program still in UP state..change images to highlight things
            SelectUpImages();
        }

        //
        // OnMouseHover
        // 
        private void OnMouseHover(object sender, EventArgs e)
        {
        }
        //
        //  OnMouseLeave(sender,e)
        //
        private void OnMouseLeave(object sender, EventArgs e)
        {
            SelectUpImages();
        }


        /// <summary>
        /// The pressed picture is chosen before the toggle, so it reflects the state being left: a
        /// collapsed panel shows image 1, then expands. Invalidating the parent repaints the area
        /// the height change covers or uncovers.
        /// </summary>
        void OnBtnMouseDown(object sender, MouseEventArgs e)
        {
            SelectDownImages();
            ToggleCollapsePanelSize();
            ResizeWindow();

            this.Parent.Invalidate(true);
        }

        /// <summary>
        /// Runs after the toggle made on mouse down, so the pressed picture now reflects the new
        /// state: a panel just expanded shows image 3.
        /// </summary>
        void OnBtnMouseUp(object sender, MouseEventArgs e)
        {
            SelectDownImages();
        }

        //--------------------------------------
        //  bToggleExpanded
        //--------------------------------------
        private bool bToggleExpanded()
        {
            // Flips the flag and returns the new value, which ToggleCollapsePanelSize uses to pick
            // the height.
            return m_panelExpanded = ((m_panelExpanded) ? false : true);
        }

        //--------------------------------------
        //  ToggleCollapsePanelSize
        //--------------------------------------
        public int ToggleCollapsePanelSize()
        {
            int temp;

            // Sets Height rather than ClientSize and does not move linked panels; a caller outside
            // the mouse handler should call ResizeWindow afterward to restack the chain.
            if (bToggleExpanded())
            {
                temp = m_panelHeightMax;
            }
            else
            {
                temp = m_panelSizeMin;
            }
            this.Height = temp;
            return temp;                                                   
        }

        private void SelectDownImages()
        {
            // Expanded state uses the expand pictures, 2 and 3; collapsed uses the colapse
            // pictures, 0 and 1.
            if (m_panelExpanded == true)
            {
                SetBtnImgExpanded_DOWN();
            }
            else
            {
                SetBtnImgCollapsed_DOWN();
            }
            btnExpandCollapse.Update();
        }
        private void SelectUpImages()
        {
            if (m_panelExpanded == true)
            {
                SetBtnImgExpanded_UP();
            }
            else
            {
                SetBtnImgCollapsed_UP();
            }

        }

        private void SetBtnImgExpanded_UP()
        {
            btnExpandCollapse.BackgroundImage = btnImageList.Images[2];
            btnExpandCollapse.Update();
        }
        private void SetBtnImgExpanded_DOWN()
        {
            btnExpandCollapse.BackgroundImage = btnImageList.Images[3];
            btnExpandCollapse.Update();
            btnExpandCollapse.Invalidate();
        }
        private void SetBtnImgCollapsed_UP()
        {
            btnExpandCollapse.BackgroundImage = btnImageList.Images[0];
            btnExpandCollapse.Update();
            btnExpandCollapse.Invalidate();
        }
        private void SetBtnImgCollapsed_DOWN()
        {
            btnExpandCollapse.BackgroundImage = btnImageList.Images[1];
            btnExpandCollapse.Update();
            btnExpandCollapse.Invalidate();
        }
    
        /// <summary>
        /// Click only repaints; the folding itself happens on MouseDown.
        /// </summary>
        private void btnOnCollapseExpand(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        private void OnPanelResize(object sender, EventArgs e)
        {
        }

    }


}
