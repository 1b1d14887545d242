using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NewMiniBatteryExplorer.Controls.Views;
using SystemController;

namespace NewMiniBatteryExplorer.Controls.SetupWizard_Controls
{
	/// <summary>
	/// The battery page of the setup wizard: the battery's name and how many strings it has.
	/// A getter reads the live control; a setter stores the value for the next UpdateView.
	/// </summary>
	public class Setup_BatteryView : UserControl, IBatteryView
	{
		private GroupBox grpBattery;
		private TextBox txtBatteryName;
		private ComboBox cboNumberOfStrings;

		private string mstr_batteryName;
		private ushort mn_numberOfStrings;
		private bool mb_isDirty;

		public event EventHandler DataChangedEvent;

		public Setup_BatteryView()
		{
			this.grpBattery = new GroupBox();
			this.txtBatteryName = new TextBox();
			this.cboNumberOfStrings = new ComboBox();
			Label lblName = new Label();
			Label lblStrings = new Label();
			this.SuspendLayout();

			lblName.AutoSize = true;
			lblName.Location = new Point(16, 33);
			lblName.Text = "* Battery Name";
			this.txtBatteryName.Location = new Point(150, 30);
			this.txtBatteryName.Name = "txtBatteryName";
			this.txtBatteryName.Size = new Size(220, 20);
			this.txtBatteryName.TabIndex = 0;

			lblStrings.AutoSize = true;
			lblStrings.Location = new Point(16, 64);
			lblStrings.Text = "* Number of Strings";
			this.cboNumberOfStrings.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboNumberOfStrings.Location = new Point(150, 61);
			this.cboNumberOfStrings.Name = "cboNumberOfStrings";
			this.cboNumberOfStrings.Size = new Size(66, 21);
			this.cboNumberOfStrings.TabIndex = 1;
			for (int i = 1; i <= BLayer.Misc.Constants.MaxStringsPerBattery; i++)
			{
				this.cboNumberOfStrings.Items.Add(i.ToString());
			}

			this.grpBattery.Controls.Add(lblName);
			this.grpBattery.Controls.Add(this.txtBatteryName);
			this.grpBattery.Controls.Add(lblStrings);
			this.grpBattery.Controls.Add(this.cboNumberOfStrings);
			this.grpBattery.ForeColor = Color.White;
			this.grpBattery.Location = new Point(13, 15);
			this.grpBattery.Size = new Size(386, 105);
			this.grpBattery.Text = "Battery Configuration";

			this.BackColor = Color.FromArgb(77, 77, 77);
			this.Controls.Add(this.grpBattery);
			this.Name = "Setup_BatteryView";
			this.Size = new Size(413, 400);
			this.ResumeLayout(false);

			if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
			{
				this.txtBatteryName.MaxLength = SystemControllerClass.Instance.GuiStrLength_BatteryName;
			}
			mstr_batteryName = string.Empty;
			EnableEvents(true);
		}

		private void OnDataChanged(object sender, EventArgs e)
		{
			mb_isDirty = true;
			if (DataChangedEvent != null)
			{
				DataChangedEvent(this, EventArgs.Empty);
			}
		}

		public bool IsDirty
		{
			get { return mb_isDirty; }
		}

		public void UpdateView()
		{
			EnableEvents(false);
			txtBatteryName.Text = mstr_batteryName ?? string.Empty;
			// A count outside 1..MaxStringsPerBattery shows no selection and reads back as 0.
			cboNumberOfStrings.SelectedIndex = cboNumberOfStrings.Items.IndexOf(mn_numberOfStrings.ToString());
			EnableEvents(true);
			mb_isDirty = false;
		}

		public void UpdateData()
		{
			mstr_batteryName = txtBatteryName.Text;
			mn_numberOfStrings = NumberOfStrings;
			mb_isDirty = false;
		}

		public ViewValidationResult ValidateUserInput()
		{
			ViewValidationResult returnCode = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
			if (txtBatteryName.Text.Trim().Length < 1)
			{
				returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
				returnCode.FieldName = "BatteryName";
				returnCode.Reason = "Provide a Battery name";
			}
			else if (NumberOfStrings < 1)
			{
				returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
				returnCode.FieldName = "NumberOfStrings";
				returnCode.Reason = string.Format("Select the number of strings, 1 - {0}", BLayer.Misc.Constants.MaxStringsPerBattery);
			}
			return returnCode;
		}

		public void EnableEvents(bool b_enabled)
		{
			txtBatteryName.TextChanged -= new EventHandler(OnDataChanged);
			cboNumberOfStrings.SelectedIndexChanged -= new EventHandler(OnDataChanged);
			if (b_enabled)
			{
				txtBatteryName.TextChanged += new EventHandler(OnDataChanged);
				cboNumberOfStrings.SelectedIndexChanged += new EventHandler(OnDataChanged);
			}
		}

		public string BatteryName
		{
			get { return txtBatteryName.Text; }
			set { mstr_batteryName = value; }
		}

		public ushort NumberOfStrings
		{
			get { return (ushort)(cboNumberOfStrings.SelectedIndex + 1); }
			set { mn_numberOfStrings = value; }
		}
	}
}
