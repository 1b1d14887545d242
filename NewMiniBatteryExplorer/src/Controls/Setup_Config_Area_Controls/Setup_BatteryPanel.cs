using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BLayer.VOW.Entities;
using CustomUIControls1;
using SystemController;

using NewMiniBatteryExplorer.BusinessLayer;
using NewMiniBatteryExplorer.Hardware;

namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    /// <summary>
    /// The setup panel of a battery node: its name and capacity, which Apply commits to the
    /// monitor, and its number of strings (strings are added and deleted from the tree).
    /// </summary>
    public class Setup_BatteryPanel : UserControl
    {
        private GroupBox grpBattery;
        private TextBox txtBatteryName;
        private TextBox txtBatteryCapacity;
        private Label lblNumStrings;
        private PictureBox picApply;
        private CustomUIControls1.ThemeButton btnApply;

        private BatteryBO m_battery;
        private bool mb_dirty;
        private bool bRegistered = false;

        public Setup_BatteryPanel()
        {
            this.grpBattery = new GroupBox();
            this.txtBatteryName = new TextBox();
            this.txtBatteryCapacity = new TextBox();
            this.lblNumStrings = new Label();
            this.picApply = new PictureBox();
            Label lblName = new Label();
            Label lblCapacity = new Label();
            Label lblStrings = new Label();
            this.SuspendLayout();

            lblName.AutoSize = true;
            lblName.Location = new Point(16, 33);
            lblName.Text = "Battery Name";
            this.txtBatteryName.Location = new Point(160, 30);
            this.txtBatteryName.Name = "txtBatteryName";
            this.txtBatteryName.Size = new Size(210, 20);
            lblCapacity.AutoSize = true;
            lblCapacity.Location = new Point(16, 64);
            lblCapacity.Text = "Battery Capacity (Amp-Hrs)";
            this.txtBatteryCapacity.Location = new Point(160, 61);
            this.txtBatteryCapacity.MaxLength = 5;
            this.txtBatteryCapacity.Name = "txtBatteryCapacity";
            this.txtBatteryCapacity.Size = new Size(66, 20);
            lblStrings.AutoSize = true;
            lblStrings.Location = new Point(16, 95);
            lblStrings.Text = "Number of Strings";
            this.lblNumStrings.AutoSize = true;
            this.lblNumStrings.Location = new Point(160, 95);
            this.lblNumStrings.Name = "lblNumStrings";

            this.grpBattery.Controls.Add(lblName);
            this.grpBattery.Controls.Add(this.txtBatteryName);
            this.grpBattery.Controls.Add(lblCapacity);
            this.grpBattery.Controls.Add(this.txtBatteryCapacity);
            this.grpBattery.Controls.Add(lblStrings);
            this.grpBattery.Controls.Add(this.lblNumStrings);
            this.grpBattery.ForeColor = Color.White;
            this.grpBattery.Location = new Point(13, 15);
            this.grpBattery.Size = new Size(386, 125);
            this.grpBattery.Text = "Battery";
            this.picApply.Location = new Point(299, 150);
            this.picApply.Name = "picApply";
            this.picApply.Size = new Size(100, 30);

            this.Controls.Add(this.grpBattery);
            this.Controls.Add(this.picApply);
            this.Name = "Setup_BatteryPanel";
            this.Size = new Size(658, 356);
            this.ResumeLayout(false);

            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                this.btnApply = new CustomUIControls1.ThemeButton(picApply, "Apply");
            }
            this.picApply.Click += new EventHandler(picApply_Click);
            this.txtBatteryName.TextChanged += new EventHandler(OnTextChanged);
            this.txtBatteryCapacity.TextChanged += new EventHandler(OnTextChanged);
        }

        /// <summary>
        /// True while the shown fields hold edits that are not committed yet.
        /// </summary>
        public bool bDirty
        {
            get { return mb_dirty; }
            set { mb_dirty = value; }
        }

        /// <summary>
        /// The capacity shown, in amp-hours; text that is not a number reads as 0.
        /// </summary>
        public ushort BatteryCapacity
        {
            get
            {
                ushort n_capacity;
                return ushort.TryParse(txtBatteryCapacity.Text, out n_capacity) ? n_capacity : (ushort)0;
            }
            set { txtBatteryCapacity.Text = value.ToString(); }
        }

        public ushort BatteryNumStrings
        {
            get { return ushort.Parse(lblNumStrings.Text); }
            set { lblNumStrings.Text = value.ToString(); }
        }

        /// <summary>
        /// Registers for battery node selection once; each selection then fills the panel.
        /// </summary>
        public void AddUpdateHandler()
        {
            if (!bRegistered)
            {
                GuiStateMachineDelegates.BatterySelectedEventHandlerRegister(
                    new OnMainBatteryNodeSelectedHandler(OnBatteryNodeSelected));
                bRegistered = true;
            }
        }

        public void SetVelocityLimits()
        {
            this.txtBatteryName.MaxLength = SystemControllerClass.Instance.GuiStrLength_BatteryName;
        }

        private void OnBatteryNodeSelected(object sender, MainBatteryEventArgs args)
        {
            m_battery = args.Battery;
            txtBatteryName.Text = m_battery.Data.Name;
            BatteryCapacity = m_battery.Data.BatteryRating;
            BatteryNumStrings = (ushort)m_battery.Strings.Count;
            bDirty = false;
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            bDirty = true;
        }

        /// <summary>
        /// The edits go to the monitor in a copy; the node keeps its old data unless the monitor
        /// took them.
        /// </summary>
        private void picApply_Click(object sender, EventArgs e)
        {
            if (null == m_battery)
                return;
            if (txtBatteryName.Text.Trim().Length < 1)
            {
                new Form_ThemeMessageBox() { BoxType = Form_ThemeMessageBox.MsgBoxType.OK, StatusText = "Provide a Battery name" }.ShowDialog(this);
                return;
            }

            BatteryBO bo = new BatteryBO();
            bo.Data = (BatteryData)m_battery.Data.Clone();
            bo.Data.Name = txtBatteryName.Text;
            bo.Data.BatteryRating = BatteryCapacity;

            if (HAL.Instance.UpdateBattery(bo))
            {
                m_battery.Data = bo.Data;
                TreeNodeFunctions.SetTreeNodeText(CTreeControlAdapter.Enum_TreeControlNodeType.Battery, bo.Data.Name);
                bDirty = false;
            }
        }
    }
}
