using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NewMiniBatteryExplorer.Controls.Views;
using SystemController;

namespace NewMiniBatteryExplorer.Controls.Setup_ConfigWizard_Controls
{
	/// <summary>
	/// The location page of the setup wizard, and the location half of the customer/region setup
	/// panel. Checking "Same as customer" asks the host to copy the customer's fields in;
	/// unchecking asks it to clear them.
	/// </summary>
	public class Setup_LocationView : Setup_ContactInfoView, ILocationView
	{
		private CheckBox chkCopyCustomerInfo;

		public event EventHandler CopyCustomerInfoSelectedEvent;
		public event EventHandler CopyCustomerInfoUnselectedEvent;

		public Setup_LocationView() : base("Location", "Location Name")
		{
			this.Name = "Setup_LocationView";

			this.chkCopyCustomerInfo = new CheckBox();
			this.chkCopyCustomerInfo.AutoSize = true;
			this.chkCopyCustomerInfo.ForeColor = Color.White;
			this.chkCopyCustomerInfo.Location = new Point(16, grpContact.Bottom + 8);
			this.chkCopyCustomerInfo.Name = "chkCopyCustomerInfo";
			this.chkCopyCustomerInfo.Text = "Same as customer information";
			this.chkCopyCustomerInfo.CheckedChanged += new EventHandler(chkCopyCustomerInfo_CheckedChanged);
			this.Controls.Add(this.chkCopyCustomerInfo);

			if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
			{
				SetVelocityLimits();
			}
		}

		private void chkCopyCustomerInfo_CheckedChanged(object sender, EventArgs e)
		{
			EventHandler handler = chkCopyCustomerInfo.Checked ? CopyCustomerInfoSelectedEvent : CopyCustomerInfoUnselectedEvent;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
			// The copied or cleared fields are the user's change, to be committed like typed ones.
			OnTextChanged(sender, e);
		}

		/// <summary>
		/// Field lengths from the monitor's field layout; the setup panel applies them again once
		/// the layout is known.
		/// </summary>
		public void SetVelocityLimits()
		{
			SystemControllerClass sc = SystemControllerClass.Instance;
			SetMaxLengths(sc.GuiStrLength_LocationName, sc.GuiStrLength_LocationAddress, sc.GuiStrLength_LocationCity,
				sc.GuiStrLength_LocationState, sc.GuiStrLength_LocationZipcode, sc.GuiStrLength_LocationContactName,
				sc.GuiStrLength_LocationPhone, sc.GuiStrLength_LocationPhoneExt, sc.GuiStrLength_LocationCellPhone,
				sc.GuiStrLength_LocationFax, sc.GuiStrLength_LocationEmail);
		}

		public string LocationName
		{
			get { return GetField(FLD_NAME); }
			set { SetField(FLD_NAME, value); }
		}
	}
}
