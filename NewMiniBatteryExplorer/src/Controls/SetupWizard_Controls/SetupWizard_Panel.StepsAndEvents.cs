/*
 * Drives a step-by-step setup wizard that collects a customer, a location, hardware batteries and
 * their strings. Each step is a tab whose index is cast straight to WizardStepEnum, so the tab
 * order and the enum order must match. Back, Next and Commit handlers validate the current tab,
 * ask whether to save or save it, and then pick the next step through GetNextWizardStep. The
 * OnXStep methods load view data and set button states when a step is shown. The OnXStepLeave
 * methods prepare the working string that the following steps edit. Shared state is
 * m_currentBattery, m_currentBatteryString and m_editMode, and the order of selection, leave and
 * show calls decides what each view sees.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using BLayer;
using BLayer.VOW;
using BLayer.VOW.Entities;
using NewMiniBatteryExplorer.Controls.Views;
using CustomUIControls1;
using Gigasoft.ProEssentials;
using NewMiniBatteryExplorer;

namespace NewMiniBatteryExplorer.Controls.SetupWizard_Controls
{
    public partial class SetupWizard_Panel : UserControl
    {
        #region States Management
        /// <summary>
        /// Works out the target step from the current step and the action. It starts with a plain
        /// index step, clamped between 0 and enMoreQuestion: Next on enMoreQuestion stays there,
        /// and Back on the first step stays at index 0. It then applies branch overrides that
        /// depend on the battery's string count. Actions other than enNext and enBack leave the
        /// index unchanged.
        /// </summary>
        private WizardStepEnum GetNextWizardStep(WizardStepEnum currentStep, WizardStepActionEnum action)
        {
            WizardStepEnum nextStep;
            int nextStepIndex = (int)currentStep;
            switch (action)
            {
                case WizardStepActionEnum.enNext:
                    nextStepIndex++;
                    if (nextStepIndex > (int)WizardStepEnum.enMoreQuestion)
                    {
                        nextStepIndex = (int)WizardStepEnum.enMoreQuestion;
                    }
                    break;
                case WizardStepActionEnum.enBack:
                    nextStepIndex--;
                    if (nextStepIndex < 0)
                    {
                        nextStepIndex = 0;
                    }
                    break;
            }
            nextStep = (WizardStepEnum)nextStepIndex;
            // Only enBattery and enString override the linear result; every other case keeps the
            // clamped neighbour.
            switch (currentStep)
            {
                case WizardStepEnum.enInstructions:
                    break;
                case WizardStepEnum.enCustomer:
                    break;
                case WizardStepEnum.enLocation:
                    break;
                case WizardStepEnum.enBatterySelection:
                    break;
                case WizardStepEnum.enBattery:
                    // From the battery page, a single string skips the names page and goes
                    // straight to enString, while two or more strings go to enStringNames. A count
                    // of 0 or less keeps the plain incremented step.
                    if (action == WizardStepActionEnum.enNext)
                    {
                        if (m_batteryView.NumberOfStrings == 1)
                        {
                            nextStep = WizardStepEnum.enString;
                        }
                        else if (m_batteryView.NumberOfStrings > 1)
                        {
                            nextStep = WizardStepEnum.enStringNames;
                        }
                    }
                    break;
                case WizardStepEnum.enStringNames:
                    break;
                case WizardStepEnum.enString:
                    // Going back from the string page mirrors the forward branch, returning to
                    // enBattery for one string or to enStringNames for several, so the names page
                    // is never visited backwards with a single string.
                    if (action == WizardStepActionEnum.enBack)
                    {
                        if (m_batteryView.NumberOfStrings == 1)
                        {
                            nextStep = WizardStepEnum.enBattery;
                        }
                        else if (m_batteryView.NumberOfStrings > 1)
                        {
                            nextStep = WizardStepEnum.enStringNames;
                        }
                    }
                    break;
                case WizardStepEnum.enOptionalParameters:
                    break;
                case WizardStepEnum.enMoreQuestion:
                    break;
            }

            return nextStep;
        }

        /// <summary>
        /// Sets the baseline Next and Commit states for a data-entry step from the action and save
        /// modes. Back is always enabled here. Modes not listed in the switch leave Next and Commit
        /// as they were.
        /// </summary>
        private void SetDefaultButtonEnableStates()
        {
            picBack.Enabled = true;

            // Validation runs on every call, but its result is only used for a new config file
            // outside add-new mode.
            bool bIsCurrentStepValid = ValidateWizardStepAction(WizardStepActionEnum.enNext);

            switch (m_actionMode)
            {
                case Enum_ActionMode.enNewConfigFile:

                    if (m_editMode == EditModeEnum.enAddNew)
                    {
                        picCommit.Enabled = false;
                        picNext.Enabled = false;
                    }
                    else
                    {
                        picCommit.Enabled = false;
                        picNext.Enabled = bIsCurrentStepValid;
                    }
                    break;

                case Enum_ActionMode.enEditConfigFile:
                    // When editing a file that is saved online, Next stays off so the user has to
                    // commit first. Offline-only saving allows both.
                    if (m_saveMode == Enum_SaveMode.enOnlineOnly || m_saveMode == Enum_SaveMode.enOnlineAndOffline)
                    {
                        picCommit.Enabled = true;
                        picNext.Enabled = false;
                    }
                    else
                    {
                        picCommit.Enabled = true;
                        picNext.Enabled = true;
                    }
                    break;

                case Enum_ActionMode.enSendConfigFile:
                    picCommit.Enabled = true;
                    picNext.Enabled = false;
                    break;
            }
        }


        #region Wizard Step Initialization
        /// <summary>
        /// The first page has nothing to go back to and nothing to commit, so only Next is offered.
        /// </summary>
        private void OnInstructionsStep()
        {
            picCommit.Enabled = false;
            picNext.Enabled = true;
            picBack.Enabled = false;
        }

        private void OnCustomerStep()
        {

            // GetCurrentCustomer may create a customer, so this step always has a record to read
            // from. The fields are copied one by one into the view, and UpdateView then refreshes
            // the controls.
            BLayer.VOW.Entities.CustomerBO currentCustomer = GetCurrentCustomer();
            m_customerView.CustomerName = currentCustomer.Data.Name;
            m_customerView.Address = currentCustomer.Data.Address;
            m_customerView.City = currentCustomer.Data.City;
            m_customerView.State = currentCustomer.Data.State;
            m_customerView.Zip = currentCustomer.Data.Zip;
            m_customerView.ContactPerson = currentCustomer.Data.ContactPerson;
            m_customerView.Phone = currentCustomer.Data.Phone;
            m_customerView.PhoneExt = currentCustomer.Data.PhoneExt;
            m_customerView.Cell = currentCustomer.Data.Cell;
            m_customerView.Fax = currentCustomer.Data.Fax;
            m_customerView.EMail = currentCustomer.Data.EMail;

            m_customerView.UpdateView();

            SetDefaultButtonEnableStates();

            SetStatusMessage("All fields beginning with * must be entered.", StatusMessageLevelEnum.enInformation);
        }

        private void OnLocationStep()
        {
            // The location comes from the first customer's first location, and one is created if
            // none exists.
            BLayer.VOW.Entities.LocationBO currentLocation = GetCurrentLocation();

            m_locationView.LocationName = currentLocation.Data.Name;
            m_locationView.Address = currentLocation.Data.Address;
            m_locationView.City = currentLocation.Data.City;
            m_locationView.State = currentLocation.Data.State;
            m_locationView.Zip = currentLocation.Data.Zip;
            m_locationView.ContactPerson = currentLocation.Data.ContactPerson;
            m_locationView.Phone = currentLocation.Data.Phone;
            m_locationView.PhoneExt = currentLocation.Data.PhoneExt;
            m_locationView.Cell = currentLocation.Data.Cell;
            m_locationView.Fax = currentLocation.Data.Fax;
            m_locationView.EMail = currentLocation.Data.EMail;

            m_locationView.UpdateView();

            SetDefaultButtonEnableStates();

            SetStatusMessage("All fields beginning with * must be entered.", StatusMessageLevelEnum.enInformation);
        }

        private void OnBatterySelectionStep()
        {
            BLayer.VOW.Entities.HardwareBO currentHardware = GetCurrentHardware();
            BLayer.VOW.Entities.BatteryBO currentBattery = GetCurrentBattery();

            // The handler is detached while the list is rebuilt. Otherwise Clear and the
            // SelectedIndex assignment would fire it, replacing the current battery and forcing
            // edit mode.
            cboBatterySelection.SelectedIndexChanged -= new System.EventHandler(this.cboBatterySelection_SelectedIndexChanged);

            // The value -1 means no selection. It stays that way when no battery is current or
            // none of the hardware's batteries has a matching ID. If several match, the last match
            // wins.
            int si_CurrentBatteryIndex = -1;
            cboBatterySelection.Items.Clear();

            foreach (BLayer.VOW.Entities.BatteryBO battery in currentHardware.Batteries)
            {
                // Items are added in the same order as currentHardware.Batteries, and the
                // selection handler relies on that positional match.
                cboBatterySelection.Items.Add(battery.Data.Name);
                if (currentBattery != null && currentBattery.Data.ID == battery.Data.ID)
                {
                    si_CurrentBatteryIndex = cboBatterySelection.Items.Count - 1;
                }
            }

            cboBatterySelection.SelectedIndex = si_CurrentBatteryIndex;

            cboBatterySelection.SelectedIndexChanged += new System.EventHandler(this.cboBatterySelection_SelectedIndexChanged);

            SetDefaultButtonEnableStates();

            // This overrides whatever SetDefaultButtonEnableStates chose for Commit on this page.
            picCommit.Enabled = false; //assuming a battery is only committed when all battery parameters which have passed their wizard page
        }

        private void OnBatteryStep()
        {
            BLayer.VOW.Entities.BatteryBO currentBattery = GetCurrentBattery();
            // Without a current battery, the user is told and sent back to battery selection
            // instead of seeing an empty battery page.
            if (currentBattery == null)
            {
                Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
                msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                msgBox.StatusText = "Select or create battery first.";
                DialogResult drsl1 = msgBox.ShowDialog(this);
                ActiveWizardStep = WizardStepEnum.enBatterySelection;
            }
            else
            {
                SetDefaultButtonEnableStates();
                // A new battery starts with one string and must be committed before Next is
                // allowed, so Commit is on and Next is off.
                if (m_editMode == EditModeEnum.enAddNew)
                {
                    m_batteryView.NumberOfStrings = 1;
                    m_batteryView.UpdateView();
                    picCommit.Enabled = true;
                    picNext.Enabled = false;
                }
            }
        }

        private void OnStringNamesStep()
        {
            BLayer.VOW.Entities.BatteryBO currentBattery = GetCurrentBattery();
            if (currentBattery == null)
            {
                Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
                msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                msgBox.StatusText = "Select or create battery first.";
                DialogResult drsl1 = msgBox.ShowDialog(this);
                ActiveWizardStep = WizardStepEnum.enBatterySelection;
            }
            else if (!(m_batteryView.NumberOfStrings > 1))
            {
                Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
                msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                msgBox.StatusText = "Internal error: Use this wizard page if you have 2+ Strings";
                DialogResult drsl1 = msgBox.ShowDialog(this);
                ActiveWizardStep = WizardStepEnum.enBattery;
            }
            else
            {
                // The title shows the battery name. Next is enabled without validation here, and
                // Commit stays off because the names are carried forward by OnStringNamesStepLeave
                // rather than committed on this page.
                m_stringNamesView.Title = string.Format("Battery: '{0}'", currentBattery.Data.Name);
                picCommit.Enabled = false;
                picNext.Enabled = true;
                picBack.Enabled = true;
            }
        }
        private void OnStringStep()
        {
            BLayer.VOW.Entities.BatteryBO currentBattery = GetCurrentBattery();
            BLayer.VOW.Entities.StringBO currentString = GetCurrentBatteryString();
            if (currentBattery == null)
            {
                Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
                msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                msgBox.StatusText = "Select or create battery first.";
                DialogResult drsl1 = msgBox.ShowDialog(this);
                ActiveWizardStep = WizardStepEnum.enBatterySelection;
            }
            else if (currentString == null)
            {
                Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
                msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                msgBox.StatusText = "Select or create String first.";
                DialogResult drsl1 = msgBox.ShowDialog(this);
                ActiveWizardStep = WizardStepEnum.enBatterySelection;
            }
            else
            {
                // With several strings, one shared set of parameters is edited, so the view shows
                // a placeholder name instead of a real string name.
                if (m_batteryView.NumberOfStrings > 1)
                {
                    m_stringView.StringName = "<Multiple Strings>";
                }
                m_stringView.UpdateView();
                SetDefaultButtonEnableStates();
            }
        }
        private void OnOptionalParametersStep()
        {
            BLayer.VOW.Entities.BatteryBO currentBattery = GetCurrentBattery();
            BLayer.VOW.Entities.StringBO currentString = GetCurrentBatteryString();
            // Uses the same battery and string guards as the string step before applying the
            // default buttons.
            if (currentBattery == null)
            {
                Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
                msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                msgBox.StatusText = "Select or create battery first.";
                DialogResult drsl1 = msgBox.ShowDialog(this);
                ActiveWizardStep = WizardStepEnum.enBatterySelection;
            }
            else if (currentString == null)
            {
                Form_ThemeMessageBox msgBox = new Form_ThemeMessageBox();
                msgBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
                msgBox.StatusText = "Select or create String first.";
                DialogResult drsl1 = msgBox.ShowDialog(this);
                ActiveWizardStep = WizardStepEnum.enBatterySelection;
            }
            else
                SetDefaultButtonEnableStates();
        }
        /// <summary>
        /// The last page offers only Back. Other actions come from the add-another and finish
        /// buttons.
        /// </summary>
        private void OnMoreQuestionStep()
        {
            picCommit.Enabled = false;
            picNext.Enabled = false;
            picBack.Enabled = true;
        }
        #endregion

        #region Wizard Step Finalization
        /// <summary>
        /// Most steps need no work on leaving. Only the battery and string-names steps prepare the
        /// working string.
        /// </summary>
        private void OnInstructionsStepLeave() { }
        private void OnCustomerStepLeave() { }

        private void OnLocationStepLeave() { }
        private void OnBatterySelectionStepLeave() { }
        /// <summary>
        /// Prepares the working string for the pages that follow. Nothing happens when no battery
        /// is current.
        /// </summary>
        private void OnBatteryStepLeave()
        {
            BLayer.VOW.Entities.BatteryBO currentBattery = GetCurrentBattery();
            if (currentBattery == null)
                return;

            BLayer.VOW.Entities.StringBO currentString = new BLayer.VOW.Entities.StringBO();
            // When editing an existing battery that has strings, the working string starts from a
            // Clone of the first string's Data. A new battery gets a fresh StringBO with default
            // data.
            if (m_editMode != EditModeEnum.enAddNew)
            {
                if (currentBattery.Strings.Count > 0)
                {
                    currentString.Data = (BLayer.VOW.Entities.StringData)currentBattery.Strings[0].Data.Clone();
                }
                SetCurrentBatteryString(currentString);
            }
            else
            {
                
                SetCurrentBatteryString(currentString);
                
            }
        }
        /// <summary>
        /// Builds the shared working string once the string names are known. The count comes from
        /// the names view, not from the battery, and the method reads currentBattery.Strings, so a
        /// current battery must be set.
        /// </summary>
        private void OnStringNamesStepLeave()
        {
            BLayer.VOW.Entities.StringBO commonString = new BLayer.VOW.Entities.StringBO();
            BLayer.VOW.Entities.BatteryBO currentBattery = GetCurrentBattery();
            int numberOfStrings = m_stringNamesView.Names.Count;

            if (m_editMode == EditModeEnum.enAddNew)
            {
                // In add-new mode with exactly one name, the first existing string's data is
                // cloned if the battery has any strings.
                if (numberOfStrings == 1) //This occurs if we are edditing a prev battery
                {
                    if (currentBattery.Strings.Count > 0)
                    {
                        commonString.Data = (BLayer.VOW.Entities.StringData)currentBattery.Strings[0].Data.Clone();
                    }
                }
                else//Otherwise We Are Either AddingAll New Strings to a Battery
                {
                    // For zero or several names in add-new mode, a placeholder name is used and
                    // the installation date is set to now.
                    commonString.Data.Name = "<<Multiple Strings>>";
                    commonString.Data.InstallationDate = DateTime.Now;

                }
                SetCurrentBatteryString(commonString);
            }

            else
            {
                // In edit mode, the first string's data is always the starting point. With more
                // than one name, the placeholder replaces the copied name.
                if (currentBattery.Strings.Count > 0)
                {
                    commonString.Data = (BLayer.VOW.Entities.StringData)currentBattery.Strings[0].Data.Clone();
                }

                if (numberOfStrings > 1)
                {
                    commonString.Data.Name = "<<Multiple Strings>>";
                }

                
                SetCurrentBatteryString(commonString);
            }
        }
        private void OnStringStepLeave() { }
        private void OnOptionalParametersStepLeave() { }
        private void OnMoreQuestionStepLeave() { }


        #endregion
        #endregion

        #region Validations
        /// <summary>
        /// Checks the battery limit for the current hardware. For example, 31 batteries returns
        /// true and 32 returns false. The error message is shown only when requested.
        /// </summary>
        private bool CanAddMoreBatteries(bool b_showErrorMsg)
        {
            bool bVal = true;
            BLayer.VOW.Entities.HardwareBO currentHardware = GetCurrentHardware();
            // The limit is a strict less-than, so at most 32 batteries can exist before creation
            // is refused.
            bVal = currentHardware.Batteries.Count < 32;

            if (!bVal && b_showErrorMsg)
            {
                SetStatusMessage("The maximum number of batteries you can have is 32", StatusMessageLevelEnum.enError);
            }
            return bVal;
        }
        #endregion

        #region EventHandlers
        private void picReadInstructions_Click(object sender, System.EventArgs e)
        {
            // Click events that do not come with MouseEventArgs, such as keyboard activation, pass
            // straight through. Mouse clicks are accepted only with the left button. Every button
            // handler below repeats this check.
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent != null)
            {
                if (mouseEvent.Button != MouseButtons.Left)
                {
                    return;
                }
            }

            try
            {
                // The path is built from the process's current working directory, so the file is
                // found only if that directory contains the Resource Files folder.
                string instructionFile = System.IO.Path.Combine(Environment.CurrentDirectory, @"Resource Files\SetupWizardInstructions.rtf");
                // Process.Start with a file path opens it with the program associated with .rtf.
                // Any failure, such as a missing file, is traced and reported in the status bar.
                Process.Start(instructionFile);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
                SetStatusMessage("File IO error", StatusMessageLevelEnum.enError);
            }
        }

        private void picClose_Click(object sender, System.EventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent != null)
            {
                if (mouseEvent.Button != MouseButtons.Left)
                {
                    return;
                }
            }

            // Any prompt result other than enUserWantsToSave leaves bVal true, so the form closes
            // without saving. It stays open only when a requested validation or save fails.
            bool bVal = true;

            PromptToSaveResultEnum promptToSaveResult = PromptUserToSaveChanges(WizardStepActionEnum.enBack);

            if (promptToSaveResult == PromptToSaveResultEnum.enUserWantsToSave)
            {
                bVal = ValidateWizardStepAction(WizardStepActionEnum.enBack); // Do a back since this is the line that will assume we are closing
            }

            if (((promptToSaveResult == PromptToSaveResultEnum.enUserWantsToSave) && bVal))
            {
                // The tab index is cast to the step enum, so the tab that is showing decides which
                // step's data is saved.
                bVal = SaveWizardStep((WizardStepEnum)tabControl1.SelectedIndex);
            }

            if (bVal)
            {
                this.ParentForm.Close();
            }
        }

        private void picBack_Click(object sender, System.EventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent != null)
            {
                if (mouseEvent.Button != MouseButtons.Left)
                {
                    return;
                }
            }

            // Follows the same prompt, validate and save sequence as closing, and moves back only
            // when nothing failed.
            bool bVal = true;

            PromptToSaveResultEnum promptToSaveResult = PromptUserToSaveChanges(WizardStepActionEnum.enBack);

            if (promptToSaveResult == PromptToSaveResultEnum.enUserWantsToSave)
            {
                bVal = ValidateWizardStepAction(WizardStepActionEnum.enBack);
            }

            if (((promptToSaveResult == PromptToSaveResultEnum.enUserWantsToSave) && bVal))
            {
                bVal = SaveWizardStep((WizardStepEnum)tabControl1.SelectedIndex);
            }


            if (bVal)
            {
                // The back target is computed from the tab that is showing, so string-count
                // branches apply here too.
                ActiveWizardStep = GetNextWizardStep((WizardStepEnum)tabControl1.SelectedIndex, WizardStepActionEnum.enBack);
            }
        }
        private void picNext_Click(object sender, System.EventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent != null)
            {
                if (mouseEvent.Button != MouseButtons.Left)
                {
                    return;
                }
            }

            bool bVal = true;

            // Validation comes before the save prompt, so an invalid page never asks to save. If
            // validation fails, the result stays enNothingToSave but bVal is false, so the step
            // does not change.
            bVal = ValidateWizardStepAction(WizardStepActionEnum.enNext);

            PromptToSaveResultEnum promptToSaveResult = PromptToSaveResultEnum.enNothingToSave;
            if (bVal)
            {
                promptToSaveResult = PromptUserToSaveChanges(WizardStepActionEnum.enNext);
            }

            if (promptToSaveResult == PromptToSaveResultEnum.enUserWantsToSave)
            {
                bVal = SaveWizardStep((WizardStepEnum)tabControl1.SelectedIndex);
            }



            // Moves forward only after a successful save or when there was nothing to save. Any
            // other prompt result keeps the user on the current page.
            if (bVal && ((promptToSaveResult == PromptToSaveResultEnum.enUserWantsToSave) || (promptToSaveResult == PromptToSaveResultEnum.enNothingToSave)))
            {
                ActiveWizardStep = GetNextWizardStep((WizardStepEnum)tabControl1.SelectedIndex, WizardStepActionEnum.enNext);
            }
        }
        private void picCommit_Click(object sender, System.EventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent != null)
            {
                if (mouseEvent.Button != MouseButtons.Left)
                {
                    return;
                }
            }



            bool bVal = false;

            // Commit validates with its own action value and then saves the current tab's step.
            bVal = ValidateWizardStepAction(WizardStepActionEnum.enCommit);

            if (bVal)
            {
                bVal = SaveWizardStep((WizardStepEnum)tabControl1.SelectedIndex);
            }
            // A successful commit is what unlocks Next and disables Commit until the view's data
            // changes again.
            if (bVal)
            {
                picNext.Enabled = true;
                picCommit.Enabled = false;
            }
        }

        private void picCreateNewBattery_Click(object sender, System.EventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent != null)
            {
                if (mouseEvent.Button != MouseButtons.Left)
                {
                    return;
                }
            }

            // The limit check runs with the message enabled, so a refused creation explains itself
            // in the status bar.
            if (!CanAddMoreBatteries(true))
            {
                return;
            }
            BLayer.VOW.Entities.HardwareBO currentHardware = GetCurrentHardware();

            // Add-new mode changes how GetCurrentBatteryString, the leave handlers and the battery
            // step behave for the rest of this battery's pages.
            m_editMode = EditModeEnum.enAddNew;

            BLayer.VOW.Entities.BatteryBO newBattery = new BLayer.VOW.Entities.BatteryBO();
            // The default name numbers from the current count. For example, with 3 batteries the
            // new one is named Battery_4.
            newBattery.Data.Name = string.Format("Battery_{0}", currentHardware.Batteries.Count + 1);
            newBattery.Data.NumberOfStrings = 0;
            SetCurrentBattery(newBattery);
            // The working string is cleared so no string from a previously selected battery
            // carries into the new one. Battery and string are set before the views are populated.
            SetCurrentBatteryString(null);



            PopulateBattery();
            PopulateStringNames();
            PopulateStringView();
            PopulateOptionalParametersView();

            // Jumps directly to the battery page, skipping the selection combo.
            ActiveWizardStep = WizardStepEnum.enBattery;
        }
        private void picAddAnotherBattery_Click(object sender, System.EventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent != null)
            {
                if (mouseEvent.Button != MouseButtons.Left)
                {
                    return;
                }
            }

            // When sending a config file, new batteries are not created. The selection is cleared
            // and the user picks an existing battery instead.
            if (m_actionMode == Enum_ActionMode.enSendConfigFile)
            {
                SetCurrentBattery(null);
                ActiveWizardStep = WizardStepEnum.enBatterySelection;
            }
            else
            {
                // Do same as new battery
                picCreateNewBattery_Click(sender, e);
            }
        }
        private void picFinish_Click(object sender, System.EventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent != null)
            {
                if (mouseEvent.Button != MouseButtons.Left)
                {
                    return;
                }
            }
            this.ParentForm.Close();
        }

        /// <summary>
        /// The combo index is used directly as an index into currentHardware.Batteries, which
        /// matches only because OnBatterySelectionStep filled the items in collection order.
        /// </summary>
        private void cboBatterySelection_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (cboBatterySelection.SelectedIndex >= 0)
            {
                picNext.Enabled = true;
                BLayer.VOW.Entities.HardwareBO currentHardware = GetCurrentHardware();
                SetCurrentBattery(currentHardware.Batteries[cboBatterySelection.SelectedIndex]);
                // Choosing an existing battery switches to edit mode, so later string lookups read
                // the battery's first string.
                m_editMode = EditModeEnum.enEdit;

                PopulateBattery();
                PopulateStringNames();
                PopulateStringView();
                PopulateOptionalParametersView();
            }
            else
            {
                // Clearing the selection disables Next and drops the current battery, which the
                // later steps check for and redirect on.
                picNext.Enabled = false;
                SetCurrentBattery(null);
            }
        }
        #region View EventHandlers
        /// <summary>
        /// Any edit on the customer page disables Next until the change is committed. Commit is
        /// offered only while the data validates.
        /// </summary>
        private void m_customerView_DataChangedEvent(object sender, System.EventArgs e)
        {
            bool bVal = ValidateCustomer(true);
            if (bVal)
            {
                picCommit.Enabled = true;
            }
            else
                picCommit.Enabled = false;
            picNext.Enabled = false;
        }

        private void m_locationView_DataChangedEvent(object sender, System.EventArgs e)
        {
            // Uses the same rule as the customer page: edits block Next, and Commit follows
            // validation.
            bool bVal = ValidateLocation(true);
            if (bVal)
            {
                picCommit.Enabled = true;
            }
            else
                picCommit.Enabled = false;
            picNext.Enabled = false;
        }

        private void m_locationView_CopyCustomerInfoSelectedEvent(object sender, System.EventArgs e)
        {
            // Copies the values that are in the customer view right now, including edits that have
            // not been committed, into the location fields.
            m_locationView.LocationName = m_customerView.CustomerName;
            m_locationView.Address = m_customerView.Address;
            m_locationView.City = m_customerView.City;
            m_locationView.State = m_customerView.State;
            m_locationView.Zip = m_customerView.Zip;
            m_locationView.ContactPerson = m_customerView.ContactPerson;
            m_locationView.Phone = m_customerView.Phone;
            m_locationView.PhoneExt = m_customerView.PhoneExt;
            m_locationView.Cell = m_customerView.Cell;
            m_locationView.Fax = m_customerView.Fax;
            m_locationView.EMail = m_customerView.EMail;

            m_locationView.UpdateView();
        }

        private void m_locationView_CopyCustomerInfoUnselectedEvent(object sender, System.EventArgs e)
        {
            // Unticking the copy option blanks every location field rather than restoring earlier
            // values.
            m_locationView.LocationName = "";
            m_locationView.Address = "";
            m_locationView.City = "";
            m_locationView.State = "";
            m_locationView.Zip = "";
            m_locationView.ContactPerson = "";
            m_locationView.Phone = "";
            m_locationView.PhoneExt = "";
            m_locationView.Cell = "";
            m_locationView.Fax = "";
            m_locationView.EMail = "";

            m_locationView.UpdateView();
        }

        /// <summary>
        /// Battery edits must be committed before moving on, so Next stays off and Commit tracks
        /// validation.
        /// </summary>
        private void m_batteryView_DataChangedEvent(object sender, System.EventArgs e)
        {
            bool bVal = ValidateBattery(true);
            if (bVal)
            {
                picCommit.Enabled = true;
            }
            else
                picCommit.Enabled = false;
            picNext.Enabled = false;
        }

        /// <summary>
        /// The names page is the reverse of the others: valid names enable Next and Commit is
        /// always off, because the names are used by the leave handler rather than committed here.
        /// </summary>
        private void m_stringNamesView_DataChangedEvent(object sender, System.EventArgs e)
        {
            bool bVal = ValidateStringNames(true);
            if (bVal)
            {
                picNext.Enabled = true;
            }
            else
                picNext.Enabled = false;
            picCommit.Enabled = false;
        }

        private void m_stringView_DataChangedEvent(object sender, System.EventArgs e)
        {
            bool bVal = ValidateString(true);
            if (bVal)
            {
                picCommit.Enabled = true;
            }
            else
                picCommit.Enabled = false;
            picNext.Enabled = false;
        }

        /// <summary>
        /// An invalid optional-parameters page turns Commit off but leaves Next in whatever state
        /// it was in.
        /// </summary>
        private void m_optionalParametersView_DataChangedEvent(object sender, System.EventArgs e)
        {
            bool bVal = ValidateOptionalParameters(true);
            if (bVal)
            {
                picCommit.Enabled = true;
                picNext.Enabled = false;
            }
            else
                picCommit.Enabled = false;
        }

        #endregion
        #endregion

        #region Convienience Methods
        /// <summary>
        /// Creates a customer through the manager when the list is empty, and then always returns
        /// the first entry of the Customers list.
        /// </summary>
        private BLayer.VOW.Entities.CustomerBO GetCurrentCustomer()
        {
            BLayer.VOW.Entities.CustomerBO currentCustomer = null;

            if (m_vowMgr.BatteryExplorer.Customers.Count < 1)
            {
                currentCustomer = m_vowMgr.CreateCustomer();
            }
            currentCustomer = m_vowMgr.BatteryExplorer.Customers[0];
            return currentCustomer;
        }

        /// <summary>
        /// Walks from the first customer to its first location, creating one through the manager
        /// when the customer has none. Each call repeats this walk.
        /// </summary>
        private BLayer.VOW.Entities.LocationBO GetCurrentLocation()
        {
            BLayer.VOW.Entities.CustomerBO currentCustomer = null;
            BLayer.VOW.Entities.LocationBO currentLocation = null;

            currentCustomer = GetCurrentCustomer();
            if (currentCustomer.Locations.Count > 0)
            {
                currentLocation = (BLayer.VOW.Entities.LocationBO)currentCustomer.Locations[0];
            }
            else
            {
                currentLocation = m_vowMgr.CreateLocation(currentCustomer);
            }

            return currentLocation;
        }

        /// <summary>
        /// Returns the first hardware entry of the current location, or creates one. Calling this
        /// can therefore create a customer, a location and hardware in turn.
        /// </summary>
        private BLayer.VOW.Entities.HardwareBO GetCurrentHardware()
        {
            BLayer.VOW.Entities.HardwareBO currentHardware = null;
            BLayer.VOW.Entities.LocationBO currentLocation = GetCurrentLocation();

            if (currentLocation.Hardware.Count > 0)
            {
                currentHardware = currentLocation.Hardware[0];
            }
            else
            {
                currentHardware = m_vowMgr.CreateHardware(currentLocation);
            }
            return currentHardware;
        }

        private BLayer.VOW.Entities.BatteryBO GetCurrentBattery()
        {
            return m_currentBattery;
        }
        private void SetCurrentBattery(BLayer.VOW.Entities.BatteryBO bat)
        {
            m_currentBattery = bat;
        }

        /// <summary>
        /// Outside add-new mode, when the current battery has strings, this overwrites the stored
        /// working string with the battery's first string on every call. Only in add-new mode, or
        /// for a battery without strings, is the value from SetCurrentBatteryString returned
        /// unchanged.
        /// </summary>
        private BLayer.VOW.Entities.StringBO GetCurrentBatteryString()
        {
            BLayer.VOW.Entities.BatteryBO currentBattery = GetCurrentBattery();
            if ((m_editMode != EditModeEnum.enAddNew) && (currentBattery != null) && (currentBattery.Strings.Count > 0))
            {
                m_currentBatteryString = currentBattery.Strings[0];
            }
            return m_currentBatteryString;
        }
        private void SetCurrentBatteryString(BLayer.VOW.Entities.StringBO str)
        {
            m_currentBatteryString = str;
        }
        #endregion

        #region Up the Chain Communication
        /// <summary>
        /// Writes the message into the first item of the status strip and replaces any previous
        /// message.
        /// </summary>
        private void SetStatusMessage(string str_msg, StatusMessageLevelEnum msgLevel)
        {
            statusStrip1.Items[0].Text = str_msg;
        }
        #endregion
    }
}
