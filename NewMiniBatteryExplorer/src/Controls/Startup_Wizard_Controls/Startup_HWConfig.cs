using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CustomUIControls1.utils;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    /// <summary>
    /// The hardware map of the hardware configuration page. It is a Startup_HWView whose nodes
    /// with a configuration or charger frequency change not yet applied carry a warning mark.
    /// </summary>
    public class Startup_HWConfig : UserControl, IStartup_HWConfigView
    {
        private Startup_HWView startup_HWView1;
        private List<ushort> m_changedNodeHWNodeIDList;
        private List<ushort> m_changedFrequencyNodeIDList;

        public Startup_HWConfig()
        {
            InitializeComponent();
            m_changedNodeHWNodeIDList = new List<ushort>();
            m_changedFrequencyNodeIDList = new List<ushort>();
        }

        private void InitializeComponent()
        {
            this.startup_HWView1 = new NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_HWView();
            this.SuspendLayout();
            // 
            // startup_HWView1
            // 
            this.startup_HWView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.startup_HWView1.Name = "startup_HWView1";
            // 
            // Startup_HWConfig
            // 
            this.Controls.Add(this.startup_HWView1);
            this.Name = "Startup_HWConfig";
            this.Size = new System.Drawing.Size(751, 201);
            this.ResumeLayout(false);
        }

        #region IStartup_HWConfigView Members

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Enum_HWViewSelectionMode SelectionMode { get { return startup_HWView1.SelectionMode; } set { startup_HWView1.SelectionMode = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Enum_HWViewLayoutMode LayoutMode { get { return startup_HWView1.LayoutMode; } set { startup_HWView1.LayoutMode = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HWViewNode Root { get { return startup_HWView1.Root; } set { startup_HWView1.Root = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<HWViewRow> Rows { get { return startup_HWView1.Rows; } set { startup_HWView1.Rows = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text { get { return startup_HWView1.Text; } set { startup_HWView1.Text = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedRowIndex { get { return startup_HWView1.SelectedRowIndex; } set { startup_HWView1.SelectedRowIndex = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HWViewNode SelectedHardwareNode { get { return startup_HWView1.SelectedHardwareNode; } set { startup_HWView1.SelectedHardwareNode = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ushort> ChangedNodeHWNodeIDList { get { return m_changedNodeHWNodeIDList; } set { m_changedNodeHWNodeIDList = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ushort> ChangedFrequencyNodeIDList { get { return m_changedFrequencyNodeIDList; } set { m_changedFrequencyNodeIDList = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ContextMenuStrip ContextMenuStrip { get { return startup_HWView1.ContextMenuStrip; } set { startup_HWView1.ContextMenuStrip = value; } }

        public void SetPostAnimationCallback(CSceneMgr.fnPostAnimationFrame handler)
        {
            startup_HWView1.SetPostAnimationCallback(handler);
        }

        public event EventHandler OnRowSelectedIndexChanged { add { startup_HWView1.OnRowSelectedIndexChanged += value; } remove { startup_HWView1.OnRowSelectedIndexChanged -= value; } }
        public event EventHandler OnSelectedHardwareNodeIDChanged { add { startup_HWView1.OnSelectedHardwareNodeIDChanged += value; } remove { startup_HWView1.OnSelectedHardwareNodeIDChanged -= value; } }
        public event EventHandler<HWViewNodeMouseClickEventArgs> HWViewNodeMouseClick { add { startup_HWView1.HWViewNodeMouseClick += value; } remove { startup_HWView1.HWViewNodeMouseClick -= value; } }

        /// <summary>
        /// Raised when the user changes a node's configuration number on the map.
        /// </summary>
        public event EventHandler OnNodeConfigIndexChangedByUser;

        #endregion

        #region IView Members

        public event EventHandler DataChangedEvent { add { startup_HWView1.DataChangedEvent += value; } remove { startup_HWView1.DataChangedEvent -= value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDirty
        {
            get { return startup_HWView1.IsDirty; }
        }

        /// <summary>
        /// Redraws the map; a node with a pending change is marked once the scene holds it.
        /// </summary>
        public void UpdateView()
        {
            startup_HWView1.UpdateView();
            foreach (HWViewRow row in startup_HWView1.Rows)
            {
                foreach (HWViewNode node in row.SAMNodes)
                {
                    if (null != node.SceneMgr && (m_changedNodeHWNodeIDList.Contains(node.NodeID) || m_changedFrequencyNodeIDList.Contains(node.NodeID)))
                    {
                        node.HardwareState = CDataAcquisitionTerminal.Enum_HardwareState.enSystem_Warning;
                    }
                }
            }
        }

        public void UpdateData()
        {
            startup_HWView1.UpdateData();
        }

        public ViewValidationResult ValidateUserInput()
        {
            return startup_HWView1.ValidateUserInput();
        }

        public void EnableEvents(bool b_enabled)
        {
            startup_HWView1.EnableEvents(b_enabled);
        }

        #endregion
    }
}
