using System;
using System.Drawing;
using System.Windows.Forms;
using BLayer.HW;
using BLayer.HW.HardwareSetup;
using BLayer.VOW.Entities;
using NewMiniBatteryExplorer.Hardware;

namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// Shows the monitor's model and serial numbers for editing; OK puts them into the monitor's
    /// data and writes them to the monitor.
    /// </summary>
    public class Form_HardwareSerialNumber : Form
    {
        private Label lblModelNumber;
        private Label lblSerialNumber;
        private TextBox txtModelNumber;
        private TextBox txtSerialNumber;
        private Button btnOK;
        private Button btnCancel;

        public Form_HardwareSerialNumber()
        {
            InitializeComponent();
        }

        public void UpdateView(HardwareBO hw)
        {
            if (hw == null)
                return;

            txtModelNumber.Text = hw.Data.ModelNumber;
            txtSerialNumber.Text = hw.Data.SerialNumber;
            if (this.ShowDialog(MainApplicationForm.currentInstance) != DialogResult.OK)
                return;

            hw.Data.ModelNumber = txtModelNumber.Text.Trim();
            hw.Data.SerialNumber = txtSerialNumber.Text.Trim();
            HALSetupMode.Instance.Write_Req<LinkerSetSerialNumber_WriteReq, CAbsHWResponse>(new LinkerSetSerialNumber_WriteReq(), new CAbsHWResponse());
        }

        private void InitializeComponent()
        {
            this.lblModelNumber = new Label();
            this.lblSerialNumber = new Label();
            this.txtModelNumber = new TextBox();
            this.txtSerialNumber = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblModelNumber.Location = new Point(12, 15);
            this.lblModelNumber.Size = new Size(90, 20);
            this.lblModelNumber.Text = "Model number:";
            this.lblSerialNumber.Location = new Point(12, 45);
            this.lblSerialNumber.Size = new Size(90, 20);
            this.lblSerialNumber.Text = "Serial number:";
            this.txtModelNumber.Location = new Point(105, 12);
            this.txtModelNumber.Name = "txtModelNumber";
            this.txtModelNumber.Size = new Size(160, 20);
            this.txtSerialNumber.Location = new Point(105, 42);
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.Size = new Size(160, 20);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(109, 75);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(190, 75);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.BackColor = Color.FromArgb(77, 77, 77);
            this.ForeColor = Color.White;
            this.ClientSize = new Size(277, 110);
            this.Controls.AddRange(new Control[] { this.lblModelNumber, this.lblSerialNumber, this.txtModelNumber, this.txtSerialNumber, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_HardwareSerialNumber";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Monitor Serial Number";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
