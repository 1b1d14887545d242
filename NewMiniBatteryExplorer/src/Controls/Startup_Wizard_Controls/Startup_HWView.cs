/*
 * Draws a hardware chain diagram on a scrollable, zoomable panel and lets the user pick a single
 * node or a whole row. Callers fill Root and Rows, then call UpdateView, which rebuilds the scene
 * in CreateScene and restores the stored selection. CreateScene places the root, then each row's
 * SAM nodes and BAM nodes, and links them with one wire that returns to the root. Clicks on the
 * draw panel are hit-tested by the scene manager and matched to nodes by the names CreateScene
 * assigns, then reported through the events. Resize, scroll and zoom go through
 * ResetClippingRegion, which sets the viewport and clipping region and resizes the draw panel so
 * the container's scrollbars cover the scene.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using NewMiniBatteryExplorer.Controls.Views; // IView interface.
using System.Windows.Forms;
using System.Diagnostics;

using CustomUIControls1.utils;
using CustomUIControls1;
using BLayer.VOW.Entities;

namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    /// <summary>
    /// Holds the node model (root plus rows), the current selection as ID, type and node reference,
    /// and the zoom factor. The scene manager that draws them is created only in Load, so every
    /// method that checks it for null does nothing before then.
    /// </summary>
    public class Startup_HWView : UserControl, IStartup_HWView
    {
        private bool mb_isDirty;                                        // Dirty bit.
        private HWViewNode m_root = null;                               // Root node. (hardware monitor).
        /// <summary>
        /// Each row carries its own SAMNodes and BAMNodes lists; CreateScene lays rows out top to
        /// bottom in list order.
        /// </summary>
        private List<HWViewRow> m_rows = null;                          // List of rows.
        /// <summary>
        /// -1 means no row selected; only a click in SelectRow mode sets it, to the index of the
        /// row holding the clicked node.
        /// </summary>
        private int m_selectedRowIndex = -1;                            // Row index.
        private CSceneMgr m_sceneMgr = null;                            // Scene manager.
        /// <summary>
        /// Together with m_selectedHardwareNodeType, this is the key UpdateView uses to find and
        /// re-highlight the selected node after the scene is rebuilt.
        /// </summary>
        private ushort m_selectedHardwareNodeID = 0;                    // Hardware node ID. (UxSm / BAM).
        private CDataAcquisitionTerminal.Enum_HardwareType m_selectedHardwareNodeType; // Type of node.
        /// <summary>
        /// Starts as an empty generic node, so the reference comparison in the click handler always
        /// has a non-null value to compare against.
        /// </summary>
        private HWViewNode m_selectedHardwareNode;                      // Selected node.
        private Enum_HWViewSelectionMode m_selectionMode;               // Hardware Selection mode (row or node).
        private Enum_HWViewLayoutMode m_layoutMode;                     // Hardware layout mode.

        /// <summary>
        /// Raised after a click in SelectRow mode that matched a node in one of the rows.
        /// </summary>
        public event EventHandler                       OnRowSelectedIndexChanged            = null;
        /// <summary>
        /// Raised only when a click in single-node mode selects a node object other than the one
        /// already selected.
        /// </summary>
        public event EventHandler                       OnSelectedHardwareNodeIDChanged      = null;
        /// <summary>
        /// Raised for every node hit in single-node mode, with the panel as sender and the node in
        /// the arguments.
        /// </summary>
        public event EventHandler<HWViewNodeMouseClickEventArgs> HWViewNodeMouseClick            = null;
        /// <summary>
        /// Raised once per click, after all hits are processed, if the last processed hit selected
        /// something.
        /// </summary>
        public event EventHandler                       DataChangedEvent                     = null;

        private SplitContainer splitContainer1;
        private Label lblText;
        private Button btnZoomIn;
        private Button btnZoomOut;
        private Button btnZoomNone;
        private CPanelDraw pnlDraw;

        /// <summary>
        /// Stays between 0.10 and 1.30 through the zoom buttons; 1 means no zoom.
        /// ResetClippingRegion uses it to grow or shrink the clipping region.
        /// </summary>
        private float m_zoomScaleFactor = 1f;                                   // Zoom factor.

        private IContainer components = null;

        public Startup_HWView()
        {
            // The draw panel is created before InitializeComponent because that method sets its
            // properties and adds it to the lower split panel; it would be null there otherwise.
            pnlDraw = new CPanelDraw();

            InitializeComponent();

            // In the designer the theme images and the model objects are not set up.
            if( DesignMode)
                return;

            pnlDraw.TabStop = true;
            pnlDraw.BackColor = System.Drawing.Color.Transparent;
            DoubleBuffered = true;

            
            this.btnZoomIn.BackgroundImage      = CustomTheme.GetZoomInImage();
            this.btnZoomIn.FlatAppearance.BorderSize = 0;
            

            this.btnZoomOut.BackgroundImage     = CustomTheme.GetZoomOutImage();
            this.btnZoomOut.FlatAppearance.BorderSize = 0;

            this.btnZoomNone.BackgroundImage    = CustomTheme.GetZoomNoneImage();
            this.btnZoomNone.FlatAppearance.BorderSize = 0;

            mb_isDirty = false;
            m_selectionMode = Enum_HWViewSelectionMode.SelectSingleNode;
            // The root is created with ID 0 and is drawn first; every row hangs off it in the wire
            // chain.
            m_root = new HWViewNode(CDataAcquisitionTerminal.Enum_HardwareType.enLinker, 0, "Hardware Monitor", EnumSamDeviceType.FDM_NOTDEFINED, false);
            m_rows = new List<HWViewRow>();
            m_selectedRowIndex = -1;
            m_selectedHardwareNodeID = 0;
            m_selectedHardwareNode = new HWViewNode(CDataAcquisitionTerminal.Enum_HardwareType.enGeneric, 0, "", EnumSamDeviceType.FDM_NOTDEFINED, false);
            m_layoutMode = Enum_HWViewLayoutMode.Flow;
        }
        private void Startup_HWView_Load(object sender, EventArgs e)
        {
            // The scene manager is bound to the draw panel here, not in the constructor, so
            // drawing and layout calls made before Load return early.
            m_sceneMgr = new CSceneMgr(pnlDraw, true);
            EnableEvents(true);

            

            pnlDraw.Left = 0;
            pnlDraw.Top = 0;

            lblText.Text = "";
        }

        public void SetPostAnimationCallback(CSceneMgr.fnPostAnimationFrame handler)
        {
            if (null != m_sceneMgr)
                m_sceneMgr.SetPostAnimationFrameCallback(handler);
        }

        private void Startup_HWView_Resize(object sender, EventArgs e)
        {
            Debug.WriteLine("Startup_HWView_Resize");
            // The viewport must follow the new size before the rebuild, because Flow layout wraps
            // nodes against the viewport width.
            ResetClippingRegion();
            UpdateView();

        }
        private void splitContainer1_Panel2_Scroll(object sender, ScrollEventArgs e)
        {
            Debug.WriteLine("splitContainer1_Panel2_Scroll");
            // Only the viewport offsets change on scroll; the node positions in the scene are not
            // rebuilt.
            ResetClippingRegion();
        }
        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            ZoomIn();
        }
        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }
        private void btnZoomNone_Click(object sender, EventArgs e)
        {
            ZoomReset();
        }

        #region Public properties:

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Enum_HWViewSelectionMode SelectionMode
        {
            get { return m_selectionMode;   }
            set { m_selectionMode = value;  }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Enum_HWViewLayoutMode LayoutMode
        {
            get { return m_layoutMode; }
            set { m_layoutMode = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HWViewNode Root
        {
            get { return m_root; }
            set { m_root = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<HWViewRow> Rows
        {
            get { return m_rows; }
            set { m_rows = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedRowIndex
        {
            get { return m_selectedRowIndex; }
            set { m_selectedRowIndex = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UInt16 SelectedHardwareNodeID
        {
            get { return m_selectedHardwareNodeID; }
            set { m_selectedHardwareNodeID = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CDataAcquisitionTerminal.Enum_HardwareType SelectedHardwareType
        {
            get { return m_selectedHardwareNodeType; }
            set { m_selectedHardwareNodeType = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EnumSamDeviceType SelectedNodeSamDeviceType { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HWViewNode SelectedHardwareNode
        {
            get { return m_selectedHardwareNode; }
            set { m_selectedHardwareNode = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContextMenuStrip ContextMenuStrip
        {
            // Routes the menu to the draw panel, so it shows on right-clicks over the diagram and
            // not over the toolbar.
            get {  return pnlDraw.ContextMenuStrip; }
            set { pnlDraw.ContextMenuStrip = value; }
        }
        #endregion

        #region IView Implementation
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool                                     IsDirty
        {
            get { return mb_isDirty;                    }
        }
        /// <summary>
        /// We want to draw the hardware monitor startup screen.
        /// </summary>
        public void                                     UpdateView()
        {
            // Nothing can be drawn until Load has created the scene manager.
            if (null == m_sceneMgr)
                return;

            try
            {
                // CreateScene removes every object and adds a new, inactive highlight, so any
                // earlier highlight is lost at this point.
                CreateScene();

                // In row mode no node is re-highlighted after a rebuild, so the highlight stays
                // hidden until the next click.
                if (m_selectionMode == Enum_HWViewSelectionMode.SelectRow)
                    return; 


                // The node is looked up by ID and type rather than by the stored reference,
                // because Rows may have been replaced since the last selection.
                HWViewNode node = FindHWNodeByNodeIDAndHWType(m_selectedHardwareNodeID, m_selectedHardwareNodeType);

                if (null != node)
                    SelectHardwareNode(node);
               
            }
            catch(Exception ex)
            {
                // Any failure while building or selecting is only written to debug output; the
                // view keeps whatever the scene manager holds.
                Debug.WriteLine("Exception in HWView::UpdateView()");
                Debug.WriteLine(ex.Message);
            }
        }

        public void UpdateData()
        {


        }

        /// <summary>
        /// Look for node and type based on ID.
        /// </summary>
        /// <param name="NodeID"></param>
        /// <returns></returns>
        private HWViewNode FindHWNodeByNodeIDAndHWType(int NodeID, CDataAcquisitionTerminal.Enum_HardwareType HardwareType)
        {
            // Searches row by row and returns the first match. SAM lists are always searched, but
            // BAM lists only when the type asked for is enBAM. Returns null when nothing matches
            // or Rows is empty.
            foreach(HWViewRow row in m_rows)
            {
                foreach(HWViewNode  node in row.SAMNodes)
                {
                    if (node.HardwareType == HardwareType && node.NodeID == NodeID)
                        return node;
                }

                if (HardwareType == CDataAcquisitionTerminal.Enum_HardwareType.enBAM)
                {
                    foreach (HWViewNode node in row.BAMNodes)
                    {
                        if (node.HardwareType == HardwareType && node.NodeID == NodeID)
                            return node;
                    }
                }
            }
            return null;
        }

        public ViewValidationResult                     ValidateUserInput()
        {
            // Returns a passed result with empty texts whatever the view holds.
            ViewValidationResult vr = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");

            return vr;
        }

        public void                                     EnableEvents(bool b_enabled)
        {
            if (b_enabled)
            {
            }
            else
            {
            }
        }
        #endregion
 
        private void pnlDraw_Paint(object sender, PaintEventArgs e)
        {
            // All drawing of nodes, wire and highlight is delegated to the scene manager.
            m_sceneMgr.Paint(e.Graphics);
        }
        private void pnlDraw_MouseClick(object sender, MouseEventArgs e)
        {
            Debug.WriteLine("pnlDraw_MouseClick Enter...");

            bool b_selected = false;

            // See if mouse hits anything.

            m_sceneMgr.HitTest(e.X, e.Y);

            // Process hit results.

            foreach (CBaseGraphicalObject obj in m_sceneMgr.HitList)
            {
                // Reset for each hit object, so DataChangedEvent depends on the last object
                // processed, not on any of them.
                b_selected = false;

                // The wire's box covers the whole world, so it is hit on every click and has to be
                // skipped.
                if (obj.Name.Equals("WIRE"))
                    continue;

                // Row mode matches nodes by name, because the hit object is compared with the row
                // lists rather than cast. Example: a hit named with a SAM device type and suffix
                // "_3" selects the row whose SAM node carries that name, and j becomes that row's
                // index.
                if (m_selectionMode == Enum_HWViewSelectionMode.SelectRow)
                {
                    for (int j = 0; j < m_rows.Count && !b_selected; j++)
                    {
                        HWViewRow row = m_rows[j];

                        foreach (HWViewNode obj0 in row.SAMNodes)
                            if (obj0.Name.Equals(obj.Name))
                            {
                                b_selected = true;
                                m_selectedRowIndex = j;
                                SelectHardwareNode(obj0);
                            }

                        // BAM nodes are checked only when no SAM node in this row matched, and the
                        // outer loop stops at the first row with a match.
                        for (int k = 0; k < row.BAMNodes.Count && !b_selected; k++)
                        {
                            HWViewNode obj1 = row.BAMNodes[k];

                            if (obj1.Name.Equals(obj.Name))
                            {
                                b_selected = true;
                                m_selectedRowIndex = j;
                                SelectHardwareNode(obj1);
                            }
                        }
                    }

                    if (b_selected)
                    {
                        if (null != OnRowSelectedIndexChanged)
                        {
                            this.OnRowSelectedIndexChanged(this, EventArgs.Empty);
                        }
                    }

                    // Row mode never falls through to the single-node handling below.
                    continue;
                }

                // The root is also an HWViewNode, so clicking it selects it in this mode; objects
                // of other types clear b_selected.
                HWViewNode node = obj as HWViewNode;

                if (null != node)
                {
                    b_selected = true;

                    // This must be computed before SelectHardwareNode, which replaces
                    // m_selectedHardwareNode with this node.
                    bool b_newSelection = (node != m_selectedHardwareNode);

                    SelectHardwareNode(node);

                    if (null != HWViewNodeMouseClick)
                    {
                        Debug.WriteLine("calling HWViewNodeMouseClick.");

                        HWViewNodeMouseClickEventArgs mouse_args = new HWViewNodeMouseClickEventArgs(node, e.Button, e.Clicks, e.X, e.Y, e.Delta);
                        HWViewNodeMouseClick(pnlDraw, mouse_args);
                    }

                    if (null != OnSelectedHardwareNodeIDChanged && b_newSelection)
                    {
                        this.OnSelectedHardwareNodeIDChanged(this, EventArgs.Empty);
                    }
                }
                else
                {
                    b_selected = false;
                }
                
            }
            if (null != this.DataChangedEvent && b_selected)
            {
                this.DataChangedEvent(this, EventArgs.Empty);
            }
            Debug.WriteLine("...pnlDraw_MouseClick Leave");
        }

        private void CreateScene()
        {
            if (null == m_sceneMgr)
                return;

            // Old objects are cleared so nodes are not added twice on repeated rebuilds.
            m_sceneMgr.RemoveAllObjects();


            // SAMNODE is our base node for all SAM (SM,UxSM,BAM,UxBAM)
            
            // Stack-em
            float x0 = 15.0f;
            float y0 = 15.0f;
            float x_adj;
            float y_adj;

            // Highlighter
            CHighlight highlight_0 = new CHighlight();
            // SelectHardwareNode finds the highlight by this exact name; renaming it stops any
            // selection from being shown.
            highlight_0.Name = "HIGHLIGHT";
            highlight_0.Active = false;
            m_sceneMgr.AddObject(highlight_0);

            // Wires (make this first child).
            CWireSerial wire = new CWireSerial();
            // The click handler skips hits with this exact name.
            wire.Name = "WIRE";
            m_sceneMgr.AddObject(wire);
            

            // Add the root node, this is our starting point.
            x_adj = x0; y_adj = y0;

            m_root.Name = "LINKER";
            // Root box spans 15..165 across and 15..85 down, so the row origin below is x0 =
            // 165*0.75 = 123.75 and y0 = 85*1.5 = 127.5.
            m_root.BoundingBox = new RectangleF(x_adj, y_adj, 150.0f, 70.0f);
            m_sceneMgr.AddObject(m_root);

            x0 = m_root.BoundingBox.Right * 0.75f;
            y0 = m_root.BoundingBox.Bottom * 1.5f;

            x_adj = x0; y_adj = y0;

            // Each new node is wired from the previously placed one, forming one chain through all
            // rows.
            CBaseGraphicalObject last_node = m_root;

            // Numbers BAM nodes in rows without SAM nodes, so their names stay distinct across the
            // whole scene.
            int NODBATT = 0;

            string objName = string.Empty;
            

            foreach (HWViewRow row in m_rows)
            {
                // Every row starts at the left origin; the first node lands 75 further right, at
                // 198.75 with the root sizes above.
                x_adj = x0;

                foreach(HWViewNode node in row.SAMNodes)
                {
                    objName = node.SAMDeviceType.ToString();

                    // The name is the key that row-mode hit matching uses, built from the device
                    // type and the MMX value, for example a type name followed by "_5".
                    node.Name = string.Format(objName + "_{0}", node.HardwareNodeMMX);

                    x_adj += 75;

                    if (Enum_HWViewLayoutMode.Flow == m_layoutMode)
                    {
                        // In Flow mode the position is converted to screen units, so zoom affects
                        // where lines wrap. When the next slot would reach the viewport's right
                        // edge, the node moves to x0+75 and 60 lower.
                        SizeF size = m_sceneMgr.GetWorldToScreen(new SizeF(x_adj + 75, 0));

                        if (size.Width >= m_sceneMgr.ViewPort.Width)
                        {
                            x_adj = x0 + 75;
                            y_adj += 60;
                        }
                    }

                    node.BoundingBox = new RectangleF(x_adj, y_adj, 50.0f, 40.0f);
                    m_sceneMgr.AddObject(node);

                    // Unavailable nodes keep their existing hardware state; the others show
                    // assigned or unassigned startup state.
                    if (node.State != HWViewNode.Enum_State.enNotAvailable)
                        node.HardwareState = (node.State == HWViewNode.Enum_State.enAssigned) ? CDataAcquisitionTerminal.Enum_HardwareState.enStartup_StringAssigned : CDataAcquisitionTerminal.Enum_HardwareState.enStartup_StringUnassigned;

                    wire.AttachTo(last_node, node);
                    last_node = node;       //and update
                }

                if (row.SAMNodes.Count == 0)
                {
                    x_adj = x0;
                }

                foreach (HWViewNode node in row.BAMNodes)
                {
                    
                    // BAM names include the MMX of the row's first SAM node plus the type name of
                    // the row's last SAM node, so they stay unique per row.
                    if (row.SAMNodes.Count > 0 && null != row.SAMNodes[0])
                    {
                        node.Name = string.Format(objName + "_{0}:UXBM_{1}", row.SAMNodes[0].HardwareNodeMMX, node.HardwareNodeMMX);
                    }
                    else
                    {
                        node.Name = string.Format("NOUXSM_{0}:UXBM_{1}", NODBATT, node.HardwareNodeMMX);
                        NODBATT++;
                    }


                    // BAM nodes continue on the same line after the row's SAM nodes, wrapping by
                    // the same Flow rule.
                    x_adj += 75;

                    if (Enum_HWViewLayoutMode.Flow == m_layoutMode)
                    {
                        SizeF size = m_sceneMgr.GetWorldToScreen(new SizeF(x_adj + 75, 0));

                        if (size.Width >= m_sceneMgr.ViewPort.Width)
                        {
                            x_adj = x0 + 75;
                            y_adj += 60;
                        }
                    }


                    node.BoundingBox = new RectangleF(x_adj, y_adj, 50.0f, 40.0f);
                    m_sceneMgr.AddObject(node);

                    wire.AttachTo(last_node, node);
                    last_node = node;       //and update
                }

                // Rows are 80 apart, plus 60 for each Flow wrap inside the row.
                y_adj += 80;
            }

            // Closes the chain back to the root; with no rows this wires the root to itself.
            wire.AttachTo(last_node, m_root);
            // The wire covers the whole world, which is why every click hits it.
            wire.BoundingBox = new RectangleF(new PointF(0, 0), m_sceneMgr.WorldSize);

            
       
            ResetClippingRegion();
        }
        #region Private methods:
        private void ResetClippingRegion()
        {

            if (null == m_sceneMgr)
                return;

            // Panel2 is the scrolling area, so its client rectangle plus its scroll offsets give
            // the visible part of the diagram.
            RectangleF gfx_rc = (RectangleF)splitContainer1.Panel2.ClientRectangle;

            float xoffset = splitContainer1.Panel2.HorizontalScroll.Value;
            float yoffset = splitContainer1.Panel2.VerticalScroll.Value;

            // The viewport is the visible area in scrolled coordinates and ignores zoom; Flow
            // layout wraps against its width.
            m_sceneMgr.ViewPort = new RegionBounds(xoffset, xoffset + gfx_rc.Width, yoffset, yoffset + gfx_rc.Height);

            // Inflate grows each side by dx, so the width changes by 2*dx. Example: width 700 at
            // zoom 1.1 gives dx = -70 and a clipping width of 560; at zoom 0.5 dx = 350 and the
            // width becomes 1400.
            float dx = gfx_rc.Width - (gfx_rc.Width * m_zoomScaleFactor);
            float dy = gfx_rc.Height - (gfx_rc.Height * m_zoomScaleFactor);

            gfx_rc.Inflate(dx, dy);

            m_sceneMgr.ClippingRegion = new RegionBounds(xoffset, xoffset + gfx_rc.Width, yoffset, yoffset + gfx_rc.Height);
            

            // The panel size depends on the clipping region just set, so the resize must come
            // after it.
            ResizeDrawPanel();
        }
        private void ResizeDrawPanel()
        {
            if (null == m_sceneMgr)
                return;

            float cx, cy;       // Panel size.

            float DELTA = 20;   // Cosmetic touch.

            // World size plus a 20-unit margin, converted to screen units, is the size needed to
            // show the whole scene.
            PointF pt0 = new PointF(m_sceneMgr.WorldSize.Width + DELTA, m_sceneMgr.WorldSize.Height + DELTA);
            PointF pt1 = m_sceneMgr.GetWorldToScreen(pt0);

            cx = pt1.X;
            cy = pt1.Y;


            Size panel2_rc = splitContainer1.Panel2.ClientSize;

            // The draw panel should never be smaller than
            // the container panel in stretch mode.

            if (Enum_HWViewLayoutMode.Stretch == m_layoutMode)
            {
                if (cx < panel2_rc.Width)
                {
                    cx = panel2_rc.Width;
                }
            }
            else
            {
                // Outside Stretch mode the width always matches the container, so only vertical
                // scrolling appears; Flow layout has already wrapped to fit.
                cx = panel2_rc.Width;
            }

            // Cannot be smaller than height either.
            if (cy < panel2_rc.Height)
            {
                cy = panel2_rc.Height;
            }

            // A draw panel larger than the auto-scrolling Panel2 is what makes its scrollbars
            // appear.
            pnlDraw.Width = (int)cx;
            pnlDraw.Height = (int)cy;

        }
        private void ZoomReset()
        {
            // Back to no zoom, followed by the same viewport, rebuild and repaint steps as the
            // other zoom buttons.
            m_zoomScaleFactor = 1.0f;
            ResetClippingRegion();
            UpdateView();
            pnlDraw.Invalidate();
        }
        private void ZoomIn()
        {
            // The field is raised before clamping, then overwritten with the clamped value;
            // repeated clicks stop at 1.30.
            float scale = (m_zoomScaleFactor += 0.10f);

            if (scale > 1.30f)
                scale = 1.30f;

            m_zoomScaleFactor = scale;

            ResetClippingRegion();
            UpdateView();
            pnlDraw.Invalidate();
        }
        private void ZoomOut()
        {
            // Each click lowers the factor by 0.10, and it never drops below 0.10.
            float scale = (m_zoomScaleFactor -= 0.10f);

            if (scale < 0.10f)
                scale = 0.10f;

            m_zoomScaleFactor = scale;

            ResetClippingRegion();
            UpdateView();
            pnlDraw.Invalidate();
        }
        private void SelectHardwareNode(HWViewNode obj)
        {
            // Before the first CreateScene there is no highlight, and the selection is then left
            // unchanged.
            CBaseGraphicalObject highlight = m_sceneMgr.Find("HIGHLIGHT");

            if (null == highlight)
                return;

            // Current cloned state. (public state is maintained as well).
            SelectedHardwareType = obj.HardwareType;
            SelectedNodeSamDeviceType = obj.SAMDeviceType;
            SelectedHardwareNodeID = obj.NodeID;
            m_selectedHardwareNode = obj;
            // Selection cloned state.

            highlight.Active = true;

            float deltaY = 0.0f;
            float deltaX = 0.0f;

            deltaY = obj.BoundingBox.Height;
            deltaX = obj.BoundingBox.Width;

            // The highlight takes the node's exact box, for example 50 by 40 at the node's
            // position.
            highlight.BoundingBox = new RectangleF(obj.BoundingBox.X, obj.BoundingBox.Y, deltaX, deltaY);


       
            BringToView(highlight.BoundingBox);


            pnlDraw.Invalidate();
        }
        private void BringToView(RectangleF worldrc)
        {
        }
        private void Startup_HWView_Paint(object sender, PaintEventArgs e)
        {
            // Draws the control's own rounded frame, 3 pixels inside its edge, with a vertical
            // gray-to-white gradient.
            Pen pen = new Pen(Color.LightBlue);

            Rectangle rc = this.ClientRectangle;
            rc.Inflate(-3, -3);

            Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                new Point(rc.X + (rc.Width / 2), rc.Y),
                new Point(rc.X + (rc.Width / 2), rc.Y + (rc.Height)), Color.DimGray, Color.White);

            CGraphics.DrawRoundRect(e.Graphics, rc, brush, pen, true);

            pen.Dispose();
            pen = null;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Only components created for the designer container are disposed here; child controls
            // go through the base Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a horizontal split whose fixed 25-pixel top holds the label and the
        /// zoom buttons anchored top-right, over an auto-scrolling bottom panel that hosts the draw
        /// panel. This is where the paint, click, scroll, load and resize handlers are wired.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnZoomNone = new System.Windows.Forms.Button();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.lblText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(7, 7);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.Gray;
            this.splitContainer1.Panel1.Controls.Add(this.btnZoomNone);
            this.splitContainer1.Panel1.Controls.Add(this.btnZoomOut);
            this.splitContainer1.Panel1.Controls.Add(this.btnZoomIn);
            this.splitContainer1.Panel1.Controls.Add(this.lblText);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.Controls.Add(this.pnlDraw);
            this.splitContainer1.Panel2.Scroll += new System.Windows.Forms.ScrollEventHandler(this.splitContainer1_Panel2_Scroll);
            this.splitContainer1.Size = new System.Drawing.Size(737, 187);
            this.splitContainer1.SplitterDistance = 25;
            this.splitContainer1.TabIndex = 4;
            // 
            // btnZoomNone
            // 
            this.btnZoomNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZoomNone.BackColor = System.Drawing.Color.Transparent;
            this.btnZoomNone.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnZoomNone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomNone.Location = new System.Drawing.Point(670, 4);
            this.btnZoomNone.Name = "btnZoomNone";
            this.btnZoomNone.Size = new System.Drawing.Size(20, 20);
            this.btnZoomNone.TabIndex = 21;
            this.btnZoomNone.UseVisualStyleBackColor = false;
            this.btnZoomNone.Click += new System.EventHandler(this.btnZoomNone_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZoomOut.BackColor = System.Drawing.Color.Transparent;
            this.btnZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomOut.Location = new System.Drawing.Point(692, 4);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(20, 20);
            this.btnZoomOut.TabIndex = 20;
            this.btnZoomOut.UseVisualStyleBackColor = false;
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZoomIn.BackColor = System.Drawing.Color.Transparent;
            this.btnZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomIn.Location = new System.Drawing.Point(714, 4);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(20, 20);
            this.btnZoomIn.TabIndex = 4;
            this.btnZoomIn.UseVisualStyleBackColor = false;
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.BackColor = System.Drawing.Color.Transparent;
            this.lblText.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            this.lblText.Location = new System.Drawing.Point(3, 6);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(105, 17);
            this.lblText.TabIndex = 19;
            this.lblText.Text = "Assigned to:";
            // 
            // pnlDraw
            // 
            this.pnlDraw.AutoScroll = true;
            this.pnlDraw.BackColor = System.Drawing.Color.Transparent;
            this.pnlDraw.Location = new System.Drawing.Point(3, 3);
            this.pnlDraw.Name = "pnlDraw";
            this.pnlDraw.Size = new System.Drawing.Size(707, 87);
            this.pnlDraw.TabIndex = 3;
            this.pnlDraw.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlDraw_Paint);
            this.pnlDraw.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlDraw_MouseClick);
            // 
            // Startup_HWView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.splitContainer1);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "Startup_HWView";
            this.Padding = new System.Windows.Forms.Padding(7);
            this.Size = new System.Drawing.Size(751, 201);
            this.Load += new System.EventHandler(this.Startup_HWView_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Startup_HWView_Paint);
            this.Resize += new System.EventHandler(this.Startup_HWView_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
