using System.ComponentModel;

using NewMiniBatteryExplorer.Controls.Views;
using SystemController;

namespace NewMiniBatteryExplorer.Controls.Setup_ConfigWizard_Controls
{
	/// <summary>
	/// The customer/region page of the setup wizard, and the customer half of the customer/region
	/// setup panel.
	/// </summary>
	public class Setup_CustomerView : Setup_ContactInfoView, ICustomerView
	{
		public Setup_CustomerView() : base("Customer / Region", "Customer Name")
		{
			this.Name = "Setup_CustomerView";
			// The limits come from the monitor's field layout, so only at run time.
			if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
			{
				SetVelocityLimits();
			}
		}

		/// <summary>
		/// Field lengths from the monitor's field layout; the setup panel applies them again once
		/// the layout is known.
		/// </summary>
		public void SetVelocityLimits()
		{
			SystemControllerClass sc = SystemControllerClass.Instance;
			SetMaxLengths(sc.GuiStrLength_CustomerName, sc.GuiStrLength_CustomerAddress, sc.GuiStrLength_CustomerCity,
				sc.GuiStrLength_CustomerState, sc.GuiStrLength_CustomerZipcode, sc.GuiStrLength_CustomerContactName,
				sc.GuiStrLength_CustomerPhone, sc.GuiStrLength_CustomerPhoneExt, sc.GuiStrLength_CustomerCellPhone,
				sc.GuiStrLength_CustomerFax, sc.GuiStrLength_CustomerEmail);
		}

		public string CustomerName
		{
			get { return GetField(FLD_NAME); }
			set { SetField(FLD_NAME, value); }
		}
	}
}
