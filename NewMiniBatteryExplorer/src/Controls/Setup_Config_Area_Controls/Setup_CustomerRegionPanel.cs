using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BLayer.VOW.Entities;
using CustomUIControls1;

using NewMiniBatteryExplorer.BusinessLayer;
using NewMiniBatteryExplorer.Controls.Setup_ConfigWizard_Controls;
using NewMiniBatteryExplorer.Controls.Views;
using NewMiniBatteryExplorer.Hardware;

namespace NewMiniBatteryExplorer.Controls.Setup_Config_Area_Controls
{
    /// <summary>
    /// The setup panel of a customer/region node and of a location node (ConfigType tells which):
    /// shows the selected node's contact fields, and Apply commits the edits to the monitor.
    /// </summary>
    public class Setup_CustomerRegionPanel : UserControl
    {
        private Setup_CustomerView customerView;
        private Setup_LocationView locationView;
        private PictureBox picApply;
        private CustomUIControls1.ThemeButton btnApply;

        private LocEnum m_configType;
        private bool mb_dirty;
        private CustomerBO m_customer;
        private LocationBO m_location;
        private bool bRegisteredCustomer = false;
        private bool bRegisteredLocation = false;

        public Setup_CustomerRegionPanel()
        {
            this.customerView = new Setup_CustomerView();
            this.locationView = new Setup_LocationView();
            this.picApply = new PictureBox();
            this.SuspendLayout();

            this.customerView.Location = new Point(0, 0);
            this.locationView.Location = new Point(0, 0);
            this.locationView.Visible = false;
            this.picApply.Location = new Point(300, 360);
            this.picApply.Name = "picApply";
            this.picApply.Size = new Size(100, 30);

            this.Controls.Add(this.picApply);
            this.Controls.Add(this.customerView);
            this.Controls.Add(this.locationView);
            this.Name = "Setup_CustomerRegionPanel";
            this.Size = new Size(658, 400);
            this.ResumeLayout(false);

            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                this.btnApply = new CustomUIControls1.ThemeButton(picApply, "Apply");
            }
            this.picApply.Click += new EventHandler(picApply_Click);
            this.customerView.DataChangedEvent += new EventHandler(OnViewDataChanged);
            this.locationView.DataChangedEvent += new EventHandler(OnViewDataChanged);
            this.locationView.CopyCustomerInfoSelectedEvent += new EventHandler(locationView_CopyCustomerInfoSelectedEvent);
            this.locationView.CopyCustomerInfoUnselectedEvent += new EventHandler(locationView_CopyCustomerInfoUnselectedEvent);
        }

        #region Properties

        /// <summary>
        /// True while the shown fields hold edits that are not committed yet.
        /// </summary>
        public bool bDirty
        {
            get { return mb_dirty; }
            set { mb_dirty = value; }
        }

        /// <summary>
        /// Whether the panel shows the customer/region or the location.
        /// </summary>
        public LocEnum ConfigType
        {
            get { return m_configType; }
            set
            {
                m_configType = value;
                this.customerView.Visible = (LocEnum.CUSTOMER_OR_REGION == value);
                this.locationView.Visible = (LocEnum.LOCATION == value);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Registers for customer node selection once; each selection then fills the panel.
        /// </summary>
        public void AddUpdateHandler()
        {
            if (!bRegisteredCustomer)
            {
                GuiStateMachineDelegates.CustomerRegionSelectedEventHandlerRegister(
                    new OnCustomerRegionNodeSelectedHandler(OnCustomerNodeSelected));
                bRegisteredCustomer = true;
            }
        }

        /// <summary>
        /// Registers for location node selection once; each selection then fills the panel.
        /// </summary>
        public void AddUpdateHandlerLocation()
        {
            if (!bRegisteredLocation)
            {
                GuiStateMachineDelegates.RegionLocationSelectedEventHandlerRegister(
                    new OnRegionLocationNodeSelectedHandler(OnLocationNodeSelected));
                bRegisteredLocation = true;
            }
        }

        public void SetVelocityLimits()
        {
            this.customerView.SetVelocityLimits();
            this.locationView.SetVelocityLimits();
        }

        #endregion

        #region Event handlers

        private void OnCustomerNodeSelected(object sender, CustomerRegionEventArgs args)
        {
            m_customer = args.Customer;
            customerView.CustomerName = m_customer.Data.Name;
            customerView.Address = m_customer.Data.Address;
            customerView.City = m_customer.Data.City;
            customerView.State = m_customer.Data.State;
            customerView.Zip = m_customer.Data.Zip;
            customerView.ContactPerson = m_customer.Data.ContactPerson;
            customerView.Phone = m_customer.Data.Phone;
            customerView.PhoneExt = m_customer.Data.PhoneExt;
            customerView.Cell = m_customer.Data.Cell;
            customerView.Fax = m_customer.Data.Fax;
            customerView.EMail = m_customer.Data.EMail;
            customerView.UpdateView();
            bDirty = false;
        }

        private void OnLocationNodeSelected(object sender, RegionLocationEventArgs args)
        {
            m_location = args.Location;
            ShowLocation(m_location.Data.Name, m_location.Data.Address, m_location.Data.City, m_location.Data.State,
                m_location.Data.Zip, m_location.Data.ContactPerson, m_location.Data.Phone, m_location.Data.PhoneExt,
                m_location.Data.Cell, m_location.Data.Fax, m_location.Data.EMail);
            bDirty = false;
        }

        private void locationView_CopyCustomerInfoSelectedEvent(object sender, EventArgs e)
        {
            if (null == m_location || null == m_location.CustomerBOParent)
                return;
            CustomerData cust = m_location.CustomerBOParent.Data;
            ShowLocation(cust.Name, cust.Address, cust.City, cust.State, cust.Zip, cust.ContactPerson,
                cust.Phone, cust.PhoneExt, cust.Cell, cust.Fax, cust.EMail);
        }

        private void locationView_CopyCustomerInfoUnselectedEvent(object sender, EventArgs e)
        {
            ShowLocation("", "", "", "", "", "", "", "", "", "", "");
        }

        private void OnViewDataChanged(object sender, EventArgs e)
        {
            bDirty = true;
        }

        private void picApply_Click(object sender, EventArgs e)
        {
            IView view = (LocEnum.LOCATION == m_configType) ? (IView)locationView : customerView;
            ViewValidationResult vr = view.ValidateUserInput();
            if (vr.ResultCode != ViewValidationResult.ResultEnum.enPassed)
            {
                new Form_ThemeMessageBox() { BoxType = Form_ThemeMessageBox.MsgBoxType.OK, StatusText = vr.Reason }.ShowDialog(this);
                return;
            }

            if (LocEnum.LOCATION == m_configType)
            {
                CommitLocation();
            }
            else
            {
                CommitCustomer();
            }
        }

        #endregion

        #region Commit

        /// <summary>
        /// The edits go to the monitor in a copy; the node keeps its old data unless the monitor
        /// took them.
        /// </summary>
        private void CommitCustomer()
        {
            if (null == m_customer)
                return;
            CustomerBO bo = new CustomerBO();
            bo.Data = (CustomerData)m_customer.Data.Clone();
            bo.Data.Name = customerView.CustomerName;
            bo.Data.Address = customerView.Address;
            bo.Data.City = customerView.City;
            bo.Data.State = customerView.State;
            bo.Data.Zip = customerView.Zip;
            bo.Data.ContactPerson = customerView.ContactPerson;
            bo.Data.Phone = customerView.Phone;
            bo.Data.PhoneExt = customerView.PhoneExt;
            bo.Data.Cell = customerView.Cell;
            bo.Data.Fax = customerView.Fax;
            bo.Data.EMail = customerView.EMail;

            if (HAL.Instance.UpdateCustomer(bo))
            {
                m_customer.Data = bo.Data;
                customerView.UpdateData();
                TreeNodeFunctions.SetTreeNodeText(CTreeControlAdapter.Enum_TreeControlNodeType.Customer, bo.Data.Name);
                bDirty = false;
            }
        }

        private void CommitLocation()
        {
            if (null == m_location)
                return;
            LocationBO bo = new LocationBO();
            bo.Data = (LocationData)m_location.Data.Clone();
            bo.Data.Name = locationView.LocationName;
            bo.Data.Address = locationView.Address;
            bo.Data.City = locationView.City;
            bo.Data.State = locationView.State;
            bo.Data.Zip = locationView.Zip;
            bo.Data.ContactPerson = locationView.ContactPerson;
            bo.Data.Phone = locationView.Phone;
            bo.Data.PhoneExt = locationView.PhoneExt;
            bo.Data.Cell = locationView.Cell;
            bo.Data.Fax = locationView.Fax;
            bo.Data.EMail = locationView.EMail;

            if (HAL.Instance.UpdateLocation(bo))
            {
                m_location.Data = bo.Data;
                locationView.UpdateData();
                TreeNodeFunctions.SetTreeNodeText(CTreeControlAdapter.Enum_TreeControlNodeType.Location, bo.Data.Name);
                bDirty = false;
            }
        }

        #endregion

        private void ShowLocation(string name, string address, string city, string state, string zip, string contact,
            string phone, string phoneExt, string cell, string fax, string email)
        {
            locationView.LocationName = name;
            locationView.Address = address;
            locationView.City = city;
            locationView.State = state;
            locationView.Zip = zip;
            locationView.ContactPerson = contact;
            locationView.Phone = phone;
            locationView.PhoneExt = phoneExt;
            locationView.Cell = cell;
            locationView.Fax = fax;
            locationView.EMail = email;
            locationView.UpdateView();
        }
    }
}
