/*
 * Runs the install validation wizard. It fills a check-off list and an equipment owner form from
 * the VOW records and writes the user's answers to the hardware through HALSetupMode. ShowWizard
 * creates the form, loads data into it, wires every page and data-change event, and then shows it.
 * From then on, control moves through event handlers in page order: home, check-off list, owner
 * info. On each page a commit sends that page's data to the hardware, and Finish raises the linker
 * configuration state to InstallValidationComplete. The m_progress field is shared by the handlers
 * and WantToCloseWizard to decide whether closing needs a confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using BLayer.VOW;
using BLayer.VOW.Entities;
using BLayer.HW;
using NewMiniBatteryExplorer.BusinessLayer;
using NewMiniBatteryExplorer.Hardware;
using BLayer.HW.HardwareStartupConfig;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using CustomUIControls1;

namespace NewMiniBatteryExplorer.Controls.Views
{
    /// <summary>
    /// Nothing here creates the view; it exists only once ShowWizard has run. Every handler below
    /// reads m_view, so they are valid only for a form created by ShowWizard.
    /// </summary>
    public class CStartup_InstallValidationMod
    {
        #region--------- Private Member Vars ---------

        /// <summary>
        /// Wizard progress: NotStarted at construction, InProgress after any commit, Complete after
        /// a successful Finish. CurrentProgressState can also overwrite it from the hardware state,
        /// and WantToCloseWizard skips its prompt only when it is Complete.
        /// </summary>
        private Enum_WizardProgressState m_progress;

        /// <summary>
        /// Assigned in ShowWizard before LoadData, and null before that. A later ShowWizard call
        /// replaces it with a new form.
        /// </summary>
        private IStartup_InstallValidationWizardView m_view;

        /// <summary>
        /// Default hardware record read in LoadData. The owner info commit writes the site ID and
        /// equipment tag back into it, so it must be the object LoadData found for those edits to
        /// reach the VOW.
        /// </summary>
        private HardwareBO m_vowHardware;
        /// <summary>
        /// Customer record used only to fill the owner form. The owner commit writes to the first
        /// customer of the BatteryExplorer list instead.
        /// </summary>
        private CustomerBO m_vowCustomer;
        #endregion


        /// <summary>
        /// Creates empty business objects, so the fields are not null even if LoadData is never
        /// called or its lookups return null.
        /// </summary>
        public CStartup_InstallValidationMod()
        {
            m_progress = Enum_WizardProgressState.enNotStarted;
            m_vowHardware = new HardwareBO();
            m_vowCustomer = new CustomerBO();
        }

        public void Initialize()
        {
            
        }

        /// <summary>
        /// Copies VOW data into the two subviews. It needs m_view to be set: with a null view, the
        /// first property access throws, and the catch below only writes to debug output. The
        /// result starts false and is returned as is, and ShowWizard ignores it.
        /// </summary>
        private bool LoadData()
        {
            bool result = false;

            try
            {
                // A missing hardware or customer record is replaced by an empty object, so the
                // field reads below run on default values instead of throwing.
                m_vowHardware = SystemController.SystemControllerClass.Instance.VOW.FindDefaultHardware();
                if (null == m_vowHardware)
                    m_vowHardware = new HardwareBO();

                m_vowCustomer = SystemController.SystemControllerClass.Instance.VOW.FindCustomer();
                if (null == m_vowCustomer)
                    m_vowCustomer = new CustomerBO();

                // If the hardware state is complete, then set all checklist items to true
                Enum_CheckoffListAnswer _ans = Enum_CheckoffListAnswer.Unchecked;
                // The checklist is all or nothing. Hardware whose commissionState is Pass gets
                // every answer Checked; any other state, for example Unchecked, clears every
                // answer.
                if (m_vowHardware.Data.commissionState == EnumCommissionState.Pass)
                {
                    _ans = Enum_CheckoffListAnswer.Checked;
                }

                // This changes only as many answers as the list already holds. An empty Answers
                // list is left empty.
                for (int i = 0; i < m_view.CheckoffListView.Answers.Count; i++)
                {
                    m_view.CheckoffListView.Answers[i] = _ans;
                }

                // Load up the customer information from the database (VOW)
                m_view.EquipmentOwnerInfoView.EquipmentOwnerCompanyName = m_vowCustomer.Data.Name;
             
                // SiteIdentifier is turned into text for the view. The owner commit later assigns
                // the view's SiteID back to SiteIdentifier.
                m_view.EquipmentOwnerInfoView.SiteID = m_vowHardware.Data.SiteIdentifier.ToString();
                m_view.EquipmentOwnerInfoView.EquipmentTag = m_vowHardware.Data.EquipmentTagNumber;
                m_view.EquipmentOwnerInfoView.Address = m_vowCustomer.Data.Address;
                m_view.EquipmentOwnerInfoView.City = m_vowCustomer.Data.City;
                m_view.EquipmentOwnerInfoView.State = m_vowCustomer.Data.State;
                m_view.EquipmentOwnerInfoView.Zip = m_vowCustomer.Data.Zip;
                m_view.EquipmentOwnerInfoView.ContactPerson = m_vowCustomer.Data.ContactPerson;
                m_view.EquipmentOwnerInfoView.PhoneNumber = m_vowCustomer.Data.Phone;
                m_view.EquipmentOwnerInfoView.EmailAddress = m_vowCustomer.Data.EMail;

            }
            catch (Exception ex)
            {
                // Any failure part way through leaves the subviews partly filled. Nothing is
                // reset.
                result = false;
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }


            return result;
        }

        /// <summary>
        /// Reads a navigator node's text as a bool. bool.TryParse accepts "true" or "false" in any
        /// letter case and sets the result to false for anything else, so invalid text reads as
        /// false rather than throwing.
        /// </summary>
        private bool GetBool(XPathNavigator node)
        {
            bool result = false;
            string nodeValue = node.Value;
            bool.TryParse(nodeValue, out result);

            return result;

        }

        /// <summary>
        /// Sends the check-off result to the hardware as a single state, Pass or Unchecked, not one
        /// value per item. It returns the write result and sets the status text; the commit handler
        /// then overwrites that text.
        /// </summary>
        private bool SaveCheckoffList()
        {
            bool result = true;

            try
            {
                // The list counts as checked only when every answer is Checked, and the first
                // other answer stops the scan. An empty list stays Checked and is written as
                // Pass.
                Enum_CheckoffListAnswer _ans = Enum_CheckoffListAnswer.Checked;
                for (int i = 0; i < m_view.CheckoffListView.Answers.Count; i++)
                {
                    if (m_view.CheckoffListView.Answers[i] != Enum_CheckoffListAnswer.Checked)
                    {
                        _ans = Enum_CheckoffListAnswer.Unchecked;
                        break;
                    }
                }

                // The response object is passed in so that, on failure, its ToString text can be
                // shown as the status.
                LinkerInstallValidation_WriteReq req = new LinkerInstallValidation_WriteReq();
                CAbsHWResponse rsp = new CAbsHWResponse();

                if (_ans == Enum_CheckoffListAnswer.Checked)
                {
                    req.installValidationState = EnumCommissionState.Pass; // checked
                }
                else
                {
                    req.installValidationState = EnumCommissionState.Unchecked;  // unchecked
                }

                // A false return from Write_Req is a hardware refusal and is reported through rsp.
                // Exceptions go to the catch, which reports ex.Message instead.
                result = HALSetupMode.Instance.Write_Req<LinkerInstallValidation_WriteReq, CAbsHWResponse>(req, rsp);

                if (result == true)
                {
                    m_view.SetStatusText("ready");
                }
                else
                {
                    m_view.SetStatusText(rsp.ToString());
                }


            }
            catch (Exception ex)
            {
                result = false;
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                m_view.SetStatusText("Error could not update install validation data: " + ex.Message);
            }
            finally
            {
            }

            return result;
        }

        /// <summary>
        /// Copies the owner form's fields into an EquipmentOwner and sends it to the hardware. It
        /// reads the view properties as they are, so the caller runs UpdateData first. There is no
        /// exception handler here or in its caller.
        /// </summary>
        private bool HWCommitOwnerInfo()
        {
            bool retVal;

            EquipmentOwner _owner = new EquipmentOwner();
            _owner.EquipmentOwnerCompanyName = m_view.EquipmentOwnerInfoView.EquipmentOwnerCompanyName;
            _owner.SiteID = m_view.EquipmentOwnerInfoView.SiteID;
            _owner.EquipmentTag = m_view.EquipmentOwnerInfoView.EquipmentTag;
            _owner.Address = m_view.EquipmentOwnerInfoView.Address;
            _owner.City = m_view.EquipmentOwnerInfoView.City;
            _owner.State = m_view.EquipmentOwnerInfoView.State;
            _owner.Zip = m_view.EquipmentOwnerInfoView.Zip;
            _owner.ContactPerson = m_view.EquipmentOwnerInfoView.ContactPerson;
            _owner.PhoneNumber = m_view.EquipmentOwnerInfoView.PhoneNumber;
            _owner.EmailAddress = m_view.EquipmentOwnerInfoView.EmailAddress;

            retVal = HALSetupMode.Instance.UpdateEquipmentOwnerInfo(_owner);

            return retVal;
        }

        /// <summary>
        /// Each read asks the VOW for the default hardware again and stores the derived state in
        /// m_progress. A read can therefore move m_progress back from Complete to InProgress if the
        /// hardware reports a lower state. With no hardware, the stored value is returned
        /// unchanged.
        /// </summary>
        public Enum_WizardProgressState CurrentProgressState
        {
            get
            {
                CVOWMgr mgr = SystemController.SystemControllerClass.Instance.VOW;
                HardwareBO hw = mgr.FindDefaultHardware();
                if (hw != null)
                {
                    // This relies on the enum order: any configuration state at or above
                    // InstallValidationComplete counts as complete.
                    if (hw.Data.LinkerConfigurationState >= EnumLinkerConfigurationState.InstallValidationComplete)
                        m_progress = Enum_WizardProgressState.enComplete;
                    else
                        m_progress = Enum_WizardProgressState.enInProgress;
                }

                return m_progress;
            }
        }

        /// <summary>
        /// Each call builds a new form and subscribes this controller to it. Any exception is only
        /// written to debug output, so the caller gets no sign that the wizard failed.
        /// </summary>
        public void ShowWizard()
        {
            try
            {
                CHardwareStartupMgr.LogFileWrite("===Entering Install Validation Wizard...===");
                Form_StartupInstallValidation _view = new Form_StartupInstallValidation();
                // m_view must be assigned before LoadData, which writes through it.
                m_view = _view;

                // Each subview's UpdateView is called after LoadData has set its properties.
                LoadData();
                m_view.CheckoffListView.UpdateView();
                m_view.EquipmentOwnerInfoView.UpdateView();

                // All handlers are attached before ShowView, so any page event raised from
                // ShowView reaches them.
                m_view.OnCheckoffListPageBackSelected += new EventHandler(m_view_OnCheckoffListPageBackSelected);
                m_view.OnCheckoffListPageCloseSelected += new EventHandler(m_view_OnCheckoffListPageCloseSelected);
                m_view.OnCheckoffListPageCommitSelected += new EventHandler(m_view_OnCheckoffListPageCommitSelected);
                m_view.OnCheckoffListPageLoad += new EventHandler(m_view_OnCheckoffListPageLoad);
                m_view.OnCheckoffListPageNextSelected += new EventHandler(m_view_OnCheckoffListPageNextSelected);
                m_view.OnEquipmentOwnerInfoPageLoad += new EventHandler(m_view_OnEquipmentOwnerInfoPageLoad);
                m_view.OnHomePageCloseSelected += new EventHandler(m_view_OnHomePageCloseSelected);
                m_view.OnHomePageLoad += new EventHandler(m_view_OnHomePageLoad);
                m_view.OnHomePageNextSelected += new EventHandler(m_view_OnHomePageNextSelected);
                m_view.OnOwnerInfoPageBackSelected += new EventHandler(m_view_OnOwnerInfoPageBackSelected);
                m_view.OnOwnerInfoPageCloseSelected += new EventHandler(m_view_OnOwnerInfoPageCloseSelected);
                m_view.OnOwnerInfoPageCommitSelected += new EventHandler(m_view_OnOwnerInfoPageCommitSelected);
                m_view.OnOwnerInfoPageFinishSelected += new EventHandler(m_view_OnOwnerInfoPageFinishSelected);
                
                m_view.CheckoffListView.DataChangedEvent += new EventHandler(CheckoffListView_DataChangedEvent);
                m_view.EquipmentOwnerInfoView.DataChangedEvent += new EventHandler(EquipmentOwnerInfoView_DataChangedEvent);

                // The leaving message is logged after ShowView returns, and is skipped if ShowView
                // throws.
                m_view.ShowView();

                CHardwareStartupMgr.LogFileWrite("===...Leaving Install Validation Wizard===");

            }
            catch (Exception ex)
            {
                
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        #region ---------- Home Page Events -------------

        /// <summary>
        /// Home page: Back is off because there is no earlier page, and Commit is hidden as well as
        /// disabled because this page has nothing to save.
        /// </summary>
        void m_view_OnHomePageLoad(object sender, EventArgs e)
        {
            // set title, help
            m_view.SetWizardPageTitle("Welcome");
            string helpMsg = "Installation Validation\n\n";
            
            helpMsg += "The startup wizard validates the installation, sets up the hardware configuration, verifies the hardware components and sets up other user settings for the battery monitor operation.\n\n";
            helpMsg += "Click Next to begin.";

            m_view.SetWizardPageHelp(helpMsg, false);

            // setup buttons
            m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enClose, true);
            m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enBack, false);
            m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enNext, true);
            m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enCommit, false);
            m_view.SetButtonVisible(Enum_StartupInstallValidationWizardButtons.enCommit, false);
        }

        /// <summary>
        /// The page change itself is done by the view when CurrentPage is set.
        /// </summary>
        void m_view_OnHomePageNextSelected(object sender, EventArgs e)
        {
            m_view.CurrentPage = Enum_StartupInstallValidationWizardPage.enCheckoffList;
        }

        /// <summary>
        /// The same confirm-then-close pattern is used on all three pages; see WantToCloseWizard.
        /// </summary>
        void m_view_OnHomePageCloseSelected(object sender, EventArgs e)
        {
            // close wizard...save any unsaved work first?
            if (WantToCloseWizard())
            {
                m_view.CloseView();
            }
        }
        #endregion

        #region ----------- CheckoffList Page Events -----------

        /// <summary>
        /// On entry, Commit is visible but disabled. It becomes enabled only through
        /// CheckoffListView_DataChangedEvent, so the user has to change an answer before
        /// committing.
        /// </summary>
        void m_view_OnCheckoffListPageLoad(object sender, EventArgs e)
        {
            // set title and help
            m_view.SetWizardPageTitle("Install Check Off List");
            string helpMsg = "Installation Check Off Validation List\n\n";
            helpMsg += "When validating the installation for the Battery Xplorer, the system provides a handy checklist to validate that no tasks or information were missed when doing the installation.\n\n";
            helpMsg += "Select to check off each item, after all items are validated, click Apply, then Next.\n\n";
            helpMsg += "All items must be checked including items that are not applicable.";
            m_view.SetWizardPageHelp(helpMsg, false);

            // set button state
            m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enClose, true);
            m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enBack, true);

            // enable/disable next button based on checkoff state
            ViewValidationResult validResult = m_view.CheckoffListView.ValidateUserInput();
            // Next is enabled on entry when the loaded answers already pass validation. Example:
            // hardware with commissionState Pass loads all items Checked, so the user can go on
            // without committing again.
            if (validResult.ResultCode == ViewValidationResult.ResultEnum.enPassed)
            {
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enNext, true);
            }
            else
            {
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enNext, false);
            }

            m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enCommit, false);
            m_view.SetButtonVisible(Enum_StartupInstallValidationWizardButtons.enCommit, true);
        }

        void m_view_OnCheckoffListPageNextSelected(object sender, EventArgs e)
        {
            m_view.CurrentPage = Enum_StartupInstallValidationWizardPage.enOwnerInfo;
        }

        // Save the changes
        void m_view_OnCheckoffListPageCommitSelected(object sender, EventArgs e)
        {
            bool result = false;

            // update the vow with the new askings
            m_view.CheckoffListView.UpdateData();

            // The progress is marked InProgress before the save, so even a failed save makes
            // WantToCloseWizard ask before closing.
            m_progress = Enum_WizardProgressState.enInProgress;

            result = SaveCheckoffList();

            // Next is enabled only after a successful save. A failed save leaves Commit enabled so
            // the user can retry.
            if (result)
            {                
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enCommit, false);
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enNext, true);
                m_view.SetStatusText("Commit OK");

                CHardwareStartupMgr.LogFileWrite("Commit OK on Checkoff list page");
            }
            else
            {
                m_view.SetStatusText("Commit failed");

                CHardwareStartupMgr.LogFileWrite("Commit failed on Checkoff list page");
            }
        }

        void m_view_OnCheckoffListPageCloseSelected(object sender, EventArgs e)
        {
            // close wizard...save any unsaved work first?
            if (WantToCloseWizard())
            {
                m_view.CloseView();
            }
        }

        void m_view_OnCheckoffListPageBackSelected(object sender, EventArgs e)
        {
            m_view.CurrentPage = Enum_StartupInstallValidationWizardPage.enHome;
        }

        /// <summary>
        /// Any valid edit enables Commit and disables Next, so moving forward after an edit needs a
        /// commit first. An invalid edit disables both and shows the validation reason.
        /// </summary>
        void CheckoffListView_DataChangedEvent(object sender, EventArgs e)
        {
            ViewValidationResult validResult = m_view.CheckoffListView.ValidateUserInput();
            if (validResult.ResultCode == ViewValidationResult.ResultEnum.enPassed)
            {
                m_view.SetStatusText("Ready");
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enCommit, true);
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enNext, false);
            }
            else
            {
                m_view.SetStatusText(validResult.Reason);
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enCommit, false);
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enNext, false);
            }
        }
        #endregion

        #region ------------ Owner Info Page Events -------------

        /// <summary>
        /// On entry, Commit is disabled whatever the validation result. Only a data change enables
        /// it, mirroring the check-off page.
        /// </summary>
        void m_view_OnEquipmentOwnerInfoPageLoad(object sender, EventArgs e)
        {
            // set title and help
            m_view.SetWizardPageTitle("Customer/Region");
            m_view.SetStatusText("All fields beginning with * must be entered.");
            string helpMsg = "Startup Wizard Install Validation for Customer/Region" + "\n\n";
            helpMsg += "Enter the company name and other required customer information. Entries can be made to all fields in this window.\n\n";
            helpMsg += "Note: Fields marked with an asterisk need required input.\n\n";
            helpMsg += "When all entries are complete, click Apply, then Finish.\n\n";
            m_view.SetWizardPageHelp(helpMsg, false);
            

            // set button state
            m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enClose, true);
            m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enBack, true);
            // Finish is enabled on entry when the loaded owner data already passes validation, so
            // unchanged data can be finished without a commit.
            ViewValidationResult validResult = m_view.EquipmentOwnerInfoView.ValidateUserInput();
            if (validResult.ResultCode == ViewValidationResult.ResultEnum.enPassed)
            {
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enFinish, true);
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enCommit, false);
            }
            else
            {
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enFinish, false);
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enCommit, false);
            }
        }
        
        /// <summary>
        /// Finish validates again, raises the linker configuration state, and closes the wizard. It
        /// does not send the owner data itself; that only happens on Commit.
        /// </summary>
        void m_view_OnOwnerInfoPageFinishSelected(object sender, EventArgs e)
        {
            bool result;

            // Validate user input for the last time
            ViewValidationResult validResult = m_view.EquipmentOwnerInfoView.ValidateUserInput();

            // Set logic so we can end this
            result = validResult.ResultCode == ViewValidationResult.ResultEnum.enPassed;

            // On a validation failure the wizard stays open with the reason shown, and m_progress
            // is not changed.
            if (!result)
            {
                // Display error for correction
                m_view.SetStatusText(validResult.Reason);
            }
            else
            {
                // pass setup information to the hardware/firmware
                result = UpdateHardwareConfigStateToComplete();

                // set status to complete
                if (result)
                {
                    // m_progress is set to Complete before CloseView, so WantToCloseWizard no
                    // longer prompts for this wizard.
                    m_progress = Enum_WizardProgressState.enComplete;
                }

                // close wizard
                if(result)
                {
                    CHardwareStartupMgr.LogFileWrite("Install Validation Complete");
                    m_view.CloseView();
                }
                else {
                    // The hardware update failed: the wizard stays open and m_progress is
                    // unchanged. The dialog's result is not used.
                    Form_ThemeMessageBox msg = new Form_ThemeMessageBox();
                    msg.BoxType = CustomUIControls1.Form_ThemeMessageBox.MsgBoxType.CANCEL_OK;
                    msg.ICON = CustomUIControls1.Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
                    msg.StatusText = "Unable to complete Install Validation Wizard because an unexpected I/O error has occurred.";

                    CHardwareStartupMgr.LogFileWrite(msg.StatusText);
                    msg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Returns true when the hardware is at or past InstallValidationComplete, either already
        /// or after a successful write. It returns false when no default hardware exists or the
        /// write fails.
        /// </summary>
        bool UpdateHardwareConfigStateToComplete()
        {
            bool result = true;
            CVOWMgr mgr = SystemController.SystemControllerClass.Instance.VOW;
            HardwareBO hw = mgr.FindDefaultHardware();
            // Without a hardware record, false is returned with no status text, so the caller's
            // message box is the only report.
            if( null == hw)
                return false;

            // The state is written only when the unit is below InstallValidationComplete. A unit at or
            // past that state returns true without a hardware write, so its later state is never
            // lowered to InstallValidationComplete.
            if( hw.Data.LinkerConfigurationState < EnumLinkerConfigurationState.InstallValidationComplete)
            {
                // Set config state to install validation complete
                SetLinkerConfigStateReq _req = new SetLinkerConfigStateReq();
                SetLinkerConfigStateRsp _rsp = new SetLinkerConfigStateRsp();
                
                _req.ConfigurationState = EnumLinkerConfigurationState.InstallValidationComplete;
                result = HALSetupMode.Instance.SetLinkerConfigState(_req, _rsp);
                if (result)
                {
                    // The cached VOW record is updated only after the hardware accepts the write,
                    // so CurrentProgressState then reads Complete.
                    hw.Data.LinkerConfigurationState = EnumLinkerConfigurationState.InstallValidationComplete;
                }
                else
                {
                    m_view.SetStatusText(_rsp.ToString());
                }                
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// The hardware is updated first, and the VOW is changed only if that succeeds, so a
        /// refused commit leaves the VOW records as they were.
        /// </summary>
        void m_view_OnOwnerInfoPageCommitSelected(object sender, EventArgs e)
        {
            bool retVal = false;
            // Set before the commit is tried, so a failed commit still makes closing ask for
            // confirmation.
            m_progress = Enum_WizardProgressState.enInProgress;
            m_view.EquipmentOwnerInfoView.UpdateData();
            retVal = HWCommitOwnerInfo();

            if(retVal)
            {
                CVOWMgr vow = SystemController.SystemControllerClass.Instance.VOW;
                if (vow != null)
                {
                    CustomerBO cust = null;
                    // The customer updated is the first entry of the BatteryExplorer list. When
                    // the list is empty, cust stays null: the field copy is skipped, but the
                    // notification and node selection below still run with null.
                    if(vow.BatteryExplorer.Customers.Count > 0)
                    {
                        cust = vow.BatteryExplorer.Customers[0];
                    }
                    if (cust != null)
                    {
                        
                        cust.Data.Name= m_view.EquipmentOwnerInfoView.EquipmentOwnerCompanyName;
                        cust.Data.Address = m_view.EquipmentOwnerInfoView.Address;
                        cust.Data.City = m_view.EquipmentOwnerInfoView.City;
                        cust.Data.State = m_view.EquipmentOwnerInfoView.State;
                        cust.Data.Zip = m_view.EquipmentOwnerInfoView.Zip ;
                        cust.Data.ContactPerson = m_view.EquipmentOwnerInfoView.ContactPerson ;
                        cust.Data.Phone = m_view.EquipmentOwnerInfoView.PhoneNumber ;
                        cust.Data.EMail = m_view.EquipmentOwnerInfoView.EmailAddress;
                    }

                    // The site ID and tag go into the record LoadData found. If no hardware was
                    // found there, this is the empty fallback object, which is not part of the
                    // VOW.
                    if (m_vowHardware != null)
                    {
                        m_vowHardware.Data.SiteIdentifier = m_view.EquipmentOwnerInfoView.SiteID;
                        m_vowHardware.Data.EquipmentTagNumber = m_view.EquipmentOwnerInfoView.EquipmentTag;
                    }

            		// Notify the application that the VOW has changed
            		vow.NotifyVOWChanged<CustomerBO>(cust,ReasonVOWNodeVisitEnum.enEditVOWNode);

                    // Select the node in the tree.
                    MainApplicationForm.currentInstance.ThreePanePanel.FireCustomerNodeSelectedEvent(this, cust);
                    // if new site id was changed, we need to reload set node selection
                    MainApplicationForm.currentInstance.ThreePanePanel.FireHardwareNodeSelectedEvent(this, m_vowHardware);
                }
        	}

            // A successful commit swaps Commit for Finish. A failed one leaves the buttons
            // unchanged so the user can retry.
            if (retVal)
            {
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enCommit, false);
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enFinish, true);
                m_view.SetStatusText("Commit OK");

                CHardwareStartupMgr.LogFileWrite("Commit OK on Owner Info page");
            }
            else
            {
                m_view.SetStatusText("Commit failed");

                CHardwareStartupMgr.LogFileWrite("Commit failed on Owner Info page");
            }
        }

        void m_view_OnOwnerInfoPageCloseSelected(object sender, EventArgs e)
        {
            // close wizard...save any unsaved work first?
            if (WantToCloseWizard())
            {
                m_view.CloseView();
            }
        }

        void m_view_OnOwnerInfoPageBackSelected(object sender, EventArgs e)
        {
            m_view.CurrentPage = Enum_StartupInstallValidationWizardPage.enCheckoffList;
        }

        /// <summary>
        /// Same pattern as the check-off list: a valid edit enables Commit but disables Finish
        /// until the data is committed.
        /// </summary>
        void EquipmentOwnerInfoView_DataChangedEvent(object sender, EventArgs e)
        {
            ViewValidationResult validResult = m_view.EquipmentOwnerInfoView.ValidateUserInput();
            if (validResult.ResultCode == ViewValidationResult.ResultEnum.enPassed)
            {
                m_view.SetStatusText("Ready");
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enCommit, true);
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enFinish, false);
            }
            else
            {
                m_view.SetStatusText(validResult.Reason);
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enCommit, false);
                m_view.SetButtonEnable(Enum_StartupInstallValidationWizardButtons.enFinish, false);
            }
        }
        #endregion

        /// <summary>
        /// Returns true when the wizard may close. The Yes/No box is built on every call, but it is
        /// shown only while m_progress is not Complete; in that state any answer other than Yes
        /// keeps the wizard open.
        /// </summary>
        private bool WantToCloseWizard()
        {
            bool result = true;

            CustomUIControls1.Form_ThemeMessageBox msg = new CustomUIControls1.Form_ThemeMessageBox();
            msg.BoxType = CustomUIControls1.Form_ThemeMessageBox.MsgBoxType.YES_NO;
            msg.StatusText = "Are you sure you want to close this wizard without finishing the Installation Validation process?";


            // If not complete, ask user if they want to exit
            if (m_progress != Enum_WizardProgressState.enComplete)
            {
                DialogResult retval = msg.ShowDialog();

                result = (retval == DialogResult.Yes);
            }

            return result;
        }
    }
}
