using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BLayer.HW;
using BLayer.VOW.Entities;
using CustomUIControls1.utils;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    /// <summary>
    /// The upper part of the hardware configuration page: the SAM picked in the map, its
    /// configuration and charger ripple frequency. A changed choice is kept in
    /// NodeConfigIndexChanges (shown in yellow) until Apply writes it.
    /// </summary>
    public class Startup_ChangeHWConfig : UserControl, IStartup_ChangeHWConfigView
    {
        private bool m_isDirty;
        private HWViewNode m_selectedNode;
        private NodeConfigChanges m_nodeConfigIndexChanges;
        private List<HardwareConfiguration> m_configurations;

        private GroupBox grpConfiguration;
        private Label lblDevice;
        private Label lblCurrentConfig;
        private Label lblConfigTitle;
        private ComboBox cboConfiguration;
        private Label lblFrequencyTitle;
        private ComboBox cboFrequency;
        private Button btnApply;
        private Button btnRediscover;

        public Startup_ChangeHWConfig()
        {
            InitializeComponent();
            m_nodeConfigIndexChanges = new NodeConfigChanges();
            m_configurations = new List<HardwareConfiguration>();
            m_isDirty = false;
            EnableEvents(true);
        }

        private void InitializeComponent()
        {
            this.grpConfiguration = new System.Windows.Forms.GroupBox();
            this.lblDevice = new System.Windows.Forms.Label();
            this.lblCurrentConfig = new System.Windows.Forms.Label();
            this.lblConfigTitle = new System.Windows.Forms.Label();
            this.cboConfiguration = new System.Windows.Forms.ComboBox();
            this.lblFrequencyTitle = new System.Windows.Forms.Label();
            this.cboFrequency = new System.Windows.Forms.ComboBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnRediscover = new System.Windows.Forms.Button();
            this.grpConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpConfiguration
            // 
            this.grpConfiguration.Controls.Add(this.lblDevice);
            this.grpConfiguration.Controls.Add(this.lblCurrentConfig);
            this.grpConfiguration.Controls.Add(this.lblConfigTitle);
            this.grpConfiguration.Controls.Add(this.cboConfiguration);
            this.grpConfiguration.Controls.Add(this.lblFrequencyTitle);
            this.grpConfiguration.Controls.Add(this.cboFrequency);
            this.grpConfiguration.Controls.Add(this.btnApply);
            this.grpConfiguration.Controls.Add(this.btnRediscover);
            this.grpConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpConfiguration.ForeColor = System.Drawing.Color.White;
            this.grpConfiguration.Name = "grpConfiguration";
            this.grpConfiguration.Text = "Hardware Configuration";
            // 
            // lblDevice
            // 
            this.lblDevice.AutoSize = true;
            this.lblDevice.Location = new System.Drawing.Point(10, 22);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Text = "Select a device in the pane below.";
            // 
            // lblCurrentConfig
            // 
            this.lblCurrentConfig.AutoSize = true;
            this.lblCurrentConfig.Location = new System.Drawing.Point(10, 44);
            this.lblCurrentConfig.Name = "lblCurrentConfig";
            // 
            // lblConfigTitle
            // 
            this.lblConfigTitle.AutoSize = true;
            this.lblConfigTitle.Location = new System.Drawing.Point(10, 72);
            this.lblConfigTitle.Name = "lblConfigTitle";
            this.lblConfigTitle.Text = "Configuration:";
            // 
            // cboConfiguration
            // 
            this.cboConfiguration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboConfiguration.Location = new System.Drawing.Point(120, 68);
            this.cboConfiguration.Name = "cboConfiguration";
            this.cboConfiguration.Size = new System.Drawing.Size(300, 21);
            this.cboConfiguration.TabIndex = 0;
            // 
            // lblFrequencyTitle
            // 
            this.lblFrequencyTitle.AutoSize = true;
            this.lblFrequencyTitle.Location = new System.Drawing.Point(10, 102);
            this.lblFrequencyTitle.Name = "lblFrequencyTitle";
            this.lblFrequencyTitle.Text = "Ripple Frequency:";
            // 
            // cboFrequency
            // 
            this.cboFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFrequency.Items.AddRange(new object[] { "60Hz", "50Hz" });
            this.cboFrequency.Location = new System.Drawing.Point(120, 98);
            this.cboFrequency.Name = "cboFrequency";
            this.cboFrequency.Size = new System.Drawing.Size(100, 21);
            this.cboFrequency.TabIndex = 1;
            // 
            // btnApply
            // 
            this.btnApply.ForeColor = System.Drawing.Color.Black;
            this.btnApply.Location = new System.Drawing.Point(440, 66);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(110, 23);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnRediscover
            // 
            this.btnRediscover.ForeColor = System.Drawing.Color.Black;
            this.btnRediscover.Location = new System.Drawing.Point(440, 96);
            this.btnRediscover.Name = "btnRediscover";
            this.btnRediscover.Size = new System.Drawing.Size(110, 23);
            this.btnRediscover.TabIndex = 3;
            this.btnRediscover.Text = "Rediscover UXCT";
            this.btnRediscover.Click += new System.EventHandler(this.btnRediscover_Click);
            // 
            // Startup_ChangeHWConfig
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.grpConfiguration);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "Startup_ChangeHWConfig";
            this.Size = new System.Drawing.Size(700, 140);
            this.grpConfiguration.ResumeLayout(false);
            this.grpConfiguration.PerformLayout();
            this.ResumeLayout(false);
        }

        #region IStartup_ChangeHWConfigView Members

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HWViewNode SelectedNode
        {
            get { return m_selectedNode; }
            set { m_selectedNode = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NodeConfigChanges NodeConfigIndexChanges
        {
            get { return m_nodeConfigIndexChanges; }
            set { m_nodeConfigIndexChanges = value; }
        }

        public event EventHandler OnApplyConfigChanges;
        public event EventHandler OnRediscoverUXCT;
        public event EventHandler OnChangeConfigIndexOfNode;
        public event EventHandler OnChangeChargerFrequencyOfNode;

        #endregion

        /// <summary>
        /// The SAM behind the selected node, or null for a BAM, the monitor or no selection.
        /// </summary>
        private SAMBO SelectedSAM
        {
            get { return (null != m_selectedNode) ? m_selectedNode.Tag as SAMBO : null; }
        }

        #region IView Members

        public event EventHandler DataChangedEvent;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDirty
        {
            get { return m_isDirty; }
        }

        /// <summary>
        /// Shows the selected SAM's configuration choices (its device type's table) and ripple
        /// frequency, with a pending change in place of the device's value.
        /// </summary>
        public void UpdateView()
        {
            EnableEvents(false);
            SAMBO sam = SelectedSAM;
            cboConfiguration.Items.Clear();
            m_configurations = new List<HardwareConfiguration>();
            cboConfiguration.BackColor = SystemColors.Window;
            cboFrequency.BackColor = SystemColors.Window;
            btnApply.Enabled = (m_nodeConfigIndexChanges.GetNodeConfigChangeData().Count + m_nodeConfigIndexChanges.GetNodeFrequencyChangeData().Count) > 0;

            if (null == sam)
            {
                lblDevice.Text = "Select a device in the pane below.";
                lblCurrentConfig.Text = string.Empty;
                cboConfiguration.Enabled = cboFrequency.Enabled = btnRediscover.Enabled = false;
                cboFrequency.SelectedIndex = -1;
                m_isDirty = false;
                EnableEvents(true);
                return;
            }

            lblDevice.Text = string.Format("{0}: Node ID {1}", sam.Data.SAMDeviceType, sam.Data.SAM_NODE_ID);
            HWConfigurations configs = new HWConfigurations();
            switch (sam.Data.SAMDeviceType)
            {
                case EnumSamDeviceType.UXBM50: m_configurations = configs.UXBM50Configurations; break;
                case EnumSamDeviceType.UXIM: m_configurations = configs.UXIMConfigurations; break;
                case EnumSamDeviceType.UXTM: m_configurations = configs.UXTMConfigurations; break;
            }

            NodeConfigNumberChangeData configChange = m_nodeConfigIndexChanges.GetNodeConfigChangeData(sam.Data.SAM_NODE_ID);
            int configNumber = (null != configChange) ? configChange.NewConfigNumber : sam.Data.DeviceConfigurationType;
            lblCurrentConfig.Text = "Current configuration: N/A";
            foreach (HardwareConfiguration config in m_configurations)
            {
                cboConfiguration.Items.Add(config.Config + " " + config.Description);
                if (config.ConfigNumber == sam.Data.DeviceConfigurationType)
                    lblCurrentConfig.Text = "Current configuration: " + config.Config + " " + config.Description;
                if (config.ConfigNumber == configNumber)
                    cboConfiguration.SelectedIndex = cboConfiguration.Items.Count - 1;
            }
            cboConfiguration.Enabled = (m_configurations.Count > 0);
            if (null != configChange)
                cboConfiguration.BackColor = Color.Yellow;

            NodeFrequencyChangeData freqChange = m_nodeConfigIndexChanges.GetNodeFreqChangeData(sam.Data.SAM_NODE_ID);
            int frequency = (null != freqChange) ? (int)freqChange.NewFrequency : sam.Data.RippleFrequencyIndex;
            cboFrequency.SelectedIndex = (frequency < cboFrequency.Items.Count) ? frequency : -1;
            cboFrequency.Enabled = true;
            if (null != freqChange)
                cboFrequency.BackColor = Color.Yellow;

            btnRediscover.Enabled = (sam.Data.SAMDeviceType == EnumSamDeviceType.enUXCT);
            m_isDirty = false;
            EnableEvents(true);
        }

        public void UpdateData()
        {
        }

        public ViewValidationResult ValidateUserInput()
        {
            return new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
        }

        public void EnableEvents(bool b_enabled)
        {
            if (b_enabled)
            {
                cboConfiguration.SelectedIndexChanged += cboConfiguration_SelectedIndexChanged;
                cboFrequency.SelectedIndexChanged += cboFrequency_SelectedIndexChanged;
            }
            else
            {
                cboConfiguration.SelectedIndexChanged -= cboConfiguration_SelectedIndexChanged;
                cboFrequency.SelectedIndexChanged -= cboFrequency_SelectedIndexChanged;
            }
        }

        #endregion

        private void cboConfiguration_SelectedIndexChanged(object sender, EventArgs e)
        {
            SAMBO sam = SelectedSAM;
            if (null == sam || cboConfiguration.SelectedIndex < 0)
                return;

            m_nodeConfigIndexChanges.SaveConfigChange(sam.Data.SAM_NODE_ID, sam.Data.SAMDeviceType, sam.Data.DeviceConfigurationType,
                                                      (int)m_configurations[cboConfiguration.SelectedIndex].ConfigNumber);
            DoDataChanged();
            if (null != OnChangeConfigIndexOfNode) OnChangeConfigIndexOfNode(this, EventArgs.Empty);
            UpdateView();
        }

        private void cboFrequency_SelectedIndexChanged(object sender, EventArgs e)
        {
            SAMBO sam = SelectedSAM;
            if (null == sam || cboFrequency.SelectedIndex < 0)
                return;

            m_nodeConfigIndexChanges.SaveFreqChange(sam.Data.SAM_NODE_ID, sam.Data.SAMDeviceType, (ChargerRippleFrequency)sam.Data.RippleFrequencyIndex,
                                                    (ChargerRippleFrequency)cboFrequency.SelectedIndex);
            DoDataChanged();
            if (null != OnChangeChargerFrequencyOfNode) OnChangeChargerFrequencyOfNode(this, EventArgs.Empty);
            UpdateView();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            if (null != OnApplyConfigChanges) OnApplyConfigChanges(this, EventArgs.Empty);
        }

        private void btnRediscover_Click(object sender, EventArgs e)
        {
            if (null != OnRediscoverUXCT) OnRediscoverUXCT(this, EventArgs.Empty);
        }

        private void DoDataChanged()
        {
            m_isDirty = true;
            if (null != DataChangedEvent) DataChangedEvent(this, EventArgs.Empty);
        }
    }
}
