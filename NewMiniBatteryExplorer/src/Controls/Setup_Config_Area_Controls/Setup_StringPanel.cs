using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BLayer.HW;
using BLayer.VOW.Entities;
using CustomUIControls1;

using NewMiniBatteryExplorer.BusinessLayer;
using NewMiniBatteryExplorer.Controls.SetupWizard_Controls;
using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.Hardware;

namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    /// <summary>
    /// The setup panel of a string node: the string's configuration (the setup wizard's string
    /// view), which Apply commits to the monitor, beside the string's logging setup, which the
    /// logging view commits itself through SetupLoggingMod.
    /// </summary>
    public class Setup_StringPanel : UserControl
    {
        private Setup_StringView stringView;
        private CLoggingView loggingView;
        private PictureBox picApply;
        private CustomUIControls1.ThemeButton btnApply;
        private CLoggingMod m_loggingMod;

        private StringBO m_string;
        private bool bRegistered = false;

        public Setup_StringPanel()
        {
            this.stringView = new Setup_StringView();
            this.loggingView = new CLoggingView();
            this.picApply = new PictureBox();
            this.SuspendLayout();

            this.stringView.Location = new Point(0, 0);
            this.stringView.Name = "stringView";
            this.picApply.Location = new Point(299, this.stringView.Bottom + 4);
            this.picApply.Name = "picApply";
            this.picApply.Size = new Size(100, 30);
            this.loggingView.Location = new Point(this.stringView.Right + 4, 0);
            this.loggingView.Name = "loggingView";

            this.Controls.Add(this.stringView);
            this.Controls.Add(this.picApply);
            this.Controls.Add(this.loggingView);
            this.Name = "Setup_StringPanel";
            this.Size = new Size(658, 356);
            this.ResumeLayout(false);

            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                this.btnApply = new CustomUIControls1.ThemeButton(picApply, "Apply");
            }
            this.picApply.Click += new EventHandler(picApply_Click);
            // The logging setup of one string at a time.
            m_loggingMod = new CLoggingMod(this.loggingView, Enum_WriteType.enSingleString);
        }

        /// <summary>
        /// The presenter of the logging view; ThreePanePanel feeds it the real-time data.
        /// </summary>
        public CLoggingMod SetupLoggingMod
        {
            get { return m_loggingMod; }
        }

        /// <summary>
        /// Registers for string node selection once; each selection then fills the panel.
        /// </summary>
        public void AddUpdateHandler()
        {
            if (!bRegistered)
            {
                GuiStateMachineDelegates.BatteryStringSelectedEventHandlerRegister(
                    new OnBatteryStringNodeSelectedHandler(OnStringNodeSelected));
                bRegistered = true;
            }
        }

        private void OnStringNodeSelected(object sender, BatteryStringEventArgs args)
        {
            m_string = args.BatteryString;
            stringView.StringName = m_string.Data.Name;
            stringView.InstallationDate = m_string.Data.InstallationDate;
            stringView.CellManufacturer = m_string.Data.CellManufacturer;
            stringView.CellModelNumber = m_string.Data.CellModelNumber;
            stringView.CellCapacity = m_string.Data.CellRating;
            stringView.CellBaseLineResistance = m_string.Data.CellMonoBlockbaseLineResistance;
            stringView.NumberOfMeasurementPoints = m_string.Data.TotalMeasurementPoints;
            stringView.VoltageOfMeasurementPoints = m_string.Data.CellMonoBlockVoltage;
            stringView.UpdateView();

            m_loggingMod.UpdateView(m_string);
        }

        /// <summary>
        /// The edits go to the monitor in a copy; the node keeps its old data unless the monitor
        /// took them.
        /// </summary>
        private void picApply_Click(object sender, EventArgs e)
        {
            if (null == m_string)
                return;
            ViewValidationResult vr = stringView.ValidateUserInput();
            if (vr.ResultCode != ViewValidationResult.ResultEnum.enPassed)
            {
                new Form_ThemeMessageBox() { BoxType = Form_ThemeMessageBox.MsgBoxType.OK, StatusText = vr.Reason }.ShowDialog(this);
                return;
            }

            StringBO bo = new StringBO();
            bo.Data = (StringData)m_string.Data.Clone();
            bo.Data.Name = stringView.StringName;
            bo.Data.InstallationDate = stringView.InstallationDate;
            bo.Data.CellManufacturer = stringView.CellManufacturer;
            bo.Data.CellModelNumber = stringView.CellModelNumber;
            bo.Data.CellRating = stringView.CellCapacity;
            bo.Data.CellMonoBlockbaseLineResistance = stringView.CellBaseLineResistance;
            bo.Data.TotalMeasurementPoints = stringView.NumberOfMeasurementPoints;
            bo.Data.CellMonoBlockVoltage = stringView.VoltageOfMeasurementPoints;

            if (HAL.Instance.UpdateString(bo))
            {
                m_string.Data = bo.Data;
                stringView.UpdateData();
                TreeNodeFunctions.SetTreeNodeText(CTreeControlAdapter.Enum_TreeControlNodeType.String, bo.Data.Name);
            }
        }
    }
}
