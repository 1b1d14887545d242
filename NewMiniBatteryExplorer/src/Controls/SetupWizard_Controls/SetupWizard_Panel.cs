/*
 * Hosts a tab-based setup wizard that takes the user through creating, editing or sending a
 * battery configuration. Its steps are instructions, customer, location, battery selection,
 * battery, string names, strings, optional parameters and a closing question. The current step is
 * the tab control's selected index cast to WizardStepEnum. Assigning ActiveWizardStep runs the old
 * step's leave handler, refreshes the title and help text, switches the tab and then runs the new
 * step's enter handler. One Initialize overload must run before use: one adopts an existing VOW
 * manager, the other builds a new CVOWMgr and opens the file for edit or send. Navigation goes
 * through validation of the active view, a save prompt when that view is dirty, and
 * SaveWizardStep, which saves the step and then writes the configuration file unless sending.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;

using CustomUIControls1;

using BLayer.VOW;
using BLayer.VOW.Entities;

using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.Controls.SetupWizard_Controls
{
    public partial class SetupWizard_Panel : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The help wiring runs in every case. The views, theme buttons, logo and event wiring are
        /// set up only when the control runs inside the application, not when the forms designer
        /// hosts it.
        /// </summary>
        public SetupWizard_Panel()
        {          
            InitializeComponent();

            // F1 help on this control opens the compiled help file from the application's startup
            // folder, at the topic keyed just below.
            helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");

            helpProvider1.SetHelpKeyword(this, "BEH_NEW_OR_EDIT_CONF.htm");
            helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);

            // LicenseManager.UsageMode reports Designtime inside the designer, so this block runs
            // only in the running application.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                // Each ThemeButton pairs a picture box with its caption text. The click and
                // mouse-enter handlers are still attached to the picture boxes themselves, in
                // EnableLocalControlEvents.
                this.btnClose = new CustomUIControls1.ThemeButton(picClose, "Close");
                this.btnBack = new CustomUIControls1.ThemeButton(picBack, "<< Back");
                this.btnNext = new CustomUIControls1.ThemeButton(picNext, "Next >>");
                this.btnCommit = new CustomUIControls1.ThemeButton(picCommit, "Apply");
                this.btnReadInstructions = new CustomUIControls1.ThemeButton(picReadInstructions, "Worksheet");
                this.btnCreateNewBattery = new CustomUIControls1.ThemeButton(picCreateNewBattery, "Create New Battery");
                this.btnAddAnotherBattery = new CustomUIControls1.ThemeButton(picAddAnotherBattery, "Add Another Battery");
                this.btnFinish = new CustomUIControls1.ThemeButton(picFinish, "Finish");


                // Anchored top, bottom and right so the logo keeps to the right edge as the panel
                // resizes.
                this.picLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right));

                // The picture box's client size is taken from the theme logo image, so the box
                // matches the image exactly.
                this.picLogo.ClientSize = CustomUIControls1.CustomTheme.GetCalnorixLogoImageSmallTransparentBlack().Size;
                this.picLogo.BackgroundImage = CustomUIControls1.CustomTheme.GetCalnorixLogoImageSmallTransparentBlack();

                // Passing true removes any existing handlers before attaching them, so the local
                // click and hover handlers are attached once each.
                EnableLocalControlEvents(true);
                SetupThemes();

                // setup the view managers and attach event handlers
                this.m_customerView = this.setup_CustomerView1;
                // Each view raises DataChangedEvent when its inputs change. The location view also
                // raises separate events when copying customer info is selected or unselected.
                this.m_customerView.DataChangedEvent += new EventHandler(m_customerView_DataChangedEvent);

                this.m_locationView = this.setup_LocationView1;
                this.m_locationView.DataChangedEvent += new EventHandler(m_locationView_DataChangedEvent);
                this.m_locationView.CopyCustomerInfoSelectedEvent += new EventHandler(m_locationView_CopyCustomerInfoSelectedEvent);
                this.m_locationView.CopyCustomerInfoUnselectedEvent += new EventHandler(m_locationView_CopyCustomerInfoUnselectedEvent);

                this.m_batteryView = this.setup_BatteryView1;
                this.m_batteryView.DataChangedEvent += new EventHandler(m_batteryView_DataChangedEvent);

                this.m_stringNamesView = this.setup_StringNames1;
                this.m_stringNamesView.DataChangedEvent += new EventHandler(m_stringNamesView_DataChangedEvent);

                this.m_stringView = this.setup_StringView1;
                this.m_stringView.DataChangedEvent += new EventHandler(m_stringView_DataChangedEvent);

                this.m_optionalParametersView = this.setup_OptionalParameters1;
                this.m_optionalParametersView.DataChangedEvent += new EventHandler(m_optionalParametersView_DataChangedEvent);

                // variant controls that make us behave differently
                m_editMode = EditModeEnum.enEdit;

                // default values
                m_actionMode = Enum_ActionMode.enNewConfigFile;
                // Offline-only together with edit mode enEdit is the only combination for which
                // RestoreWizardStep inspects existing data to pick a later starting step.
                m_saveMode = Enum_SaveMode.enOfflineOnly;
                // The empty file name stays in place until Initialize(string, ...) stores the real
                // path.
                mstr_configFileName = string.Empty;
            }
        }

        /// <summary>
        /// Adopts an already-built VOW manager and starts at the instructions step. If the manager
        /// is null or has no BatteryExplorer, the user is told to close the wizard and Back, Next
        /// and Apply are disabled. The manager, possibly null, is still stored and the instructions
        /// step is still shown.
        /// </summary>
        public void Initialize(IVOWMgr vowMgr)
        {
            if (null == vowMgr || null == vowMgr.BatteryExplorer)
            {
                // The dialog's result is not examined; the call only blocks until the user
                // acknowledges the message.
                DialogResult yn = new Form_ThemeMessageBox()
                {
                    BoxType = Form_ThemeMessageBox.MsgBoxType.OK,
                    StatusText = "You must connect and have a valid VOW before you use the Setup Wizard.  Work in progress: Close the Setup Wizard NOW.",
                }.ShowDialog(this);

                // Disabling these picture boxes stops navigation and commit clicks in this state,
                // while Close stays usable.
                picBack.Enabled = false;
                picNext.Enabled = false;
                picCommit.Enabled = false;
            }

            // save off the the VOWMgr we're going to edit
            m_vowMgr = vowMgr;

            // and start off at the first page
            this.ActiveWizardStep = WizardStepEnum.enInstructions;
        }

        /// <summary>
        /// Prepares the wizard for a configuration file path, an action and a save mode. It returns
        /// false only when an existing file could not be opened. The subtitle is built from the
        /// action text, a mode tag and the bare file name. For example, edit plus offline plus a
        /// path ending in site.cfg gives "Edit Configuration File [offline]: site.cfg".
        /// </summary>
        public bool Initialize(string str_configFileName, Enum_ActionMode action, Enum_SaveMode saveMode)
        {
            bool b = true;

            // store this information so that we remember what to do when we're done
            mstr_configFileName = str_configFileName;
            m_actionMode = action;
            m_saveMode = saveMode;

            // change the label to reflect the state of the action
            if (Enum_ActionMode.enEditConfigFile == action)
            {
                lblSubTitle.Text = @"Edit Configuration File";
            }
            else if (Enum_ActionMode.enNewConfigFile == action)
            {
                lblSubTitle.Text = @"New Configuration File";
            }
            else if (Enum_ActionMode.enSendConfigFile == action)
            {
                lblSubTitle.Text = @"Send Configuration File";
            }

            // Online-only and offline-only are exclusive branches. The online-and-offline mode is
            // checked separately below and gets the same [online] tag as online-only.
            if (Enum_SaveMode.enOnlineOnly == saveMode)
            {
                lblSubTitle.Text += @" [online]: ";
            }
            else if (Enum_SaveMode.enOfflineOnly == saveMode)
            {
                lblSubTitle.Text += @" [offline]: ";
            }

            if (Enum_SaveMode.enOnlineAndOffline == saveMode)
            {
                lblSubTitle.Text += @" [online]: ";
            }

            // Only the file name is shown, without its folder.
            lblSubTitle.Text += Path.GetFileName(str_configFileName);

            // start our wizard off rolling by loading config file
            m_vowMgr = new CVOWMgr();

            if (Enum_ActionMode.enEditConfigFile == action || Enum_ActionMode.enSendConfigFile == action)
            {
                // we're editing or sending a config file, open it up and be ready to edit it the way that it is
                try
                {
                    // open the config file that currently exists
                    m_vowMgr.Open(this.mstr_configFileName);
                }
                catch (Exception)
                {
                    b = false;

                    // Shown without an owner window, unlike the other dialogs in this control.
                    DialogResult yn = new Form_ThemeMessageBox()
                    {
                        BoxType = Form_ThemeMessageBox.MsgBoxType.OK,
                        StatusText = string.Format(@"Unable to open configuration file: {0}", this.mstr_configFileName),
                    }.ShowDialog();
                }
            }

            if (b)
            {
                // The starting step is restored only after a successful open, so on failure the
                // current tab is left as it was.
                RestoreWizardStep();
            }

            return b;


        }
        /// <summary>
        /// RestoreWizardStep determines at which wizard step we should resume by examinine
        /// the VOW configuration the user has or hasn't yet setup.
        /// 
        /// This only applies to "new setups" where the user hasn't yet completed the initial setup.
        /// </summary>
        private void RestoreWizardStep()
        {
            // Starts at instructions and moves forward only in offline-only mode with edit mode
            // enEdit. Only the first customer and its first location are inspected. No customers
            // keeps instructions, and a customer whose first location is missing or has no
            // hardware gives the location step. Hardware on the first location gives battery
            // selection; for example, one customer with one location holding two hardware entries
            // resolves to enBatterySelection.
            WizardStepEnum wsWizardStep = WizardStepEnum.enInstructions;

            if (SetupWizard_Panel.Enum_SaveMode.enOfflineOnly == this.m_saveMode &&
                SetupWizard_Panel.EditModeEnum.enEdit == m_editMode)
            {
                // Relies on m_vowMgr and its BatteryExplorer being non-null at this point.
                if (0 < this.m_vowMgr.BatteryExplorer.Customers.Count)
                {
                    CustomerBO c = this.m_vowMgr.BatteryExplorer.Customers[0];
                    wsWizardStep = WizardStepEnum.enLocation;
                    if (0 < c.Locations.Count)
                    {
                        LocationBO l = c.Locations[0];
                        if (0 < l.Hardware.Count)
                        {
                            HardwareBO h = l.Hardware[0];
                            wsWizardStep = WizardStepEnum.enBatterySelection;
                        }
                    }
                }
            }

            // Assigning the property runs the full step transition, leave and enter handlers
            // included, rather than only switching tabs.
            this.ActiveWizardStep = wsWizardStep;
        }

        private void SetupWizard_Panel_Load(object sender, EventArgs e)
        {
            // Load and Resize both recenter the step controls, so the layout follows the panel's
            // current size.
            this.RealignUIControls();
        }

        private void SetupWizard_Panel_Resize(object sender, EventArgs e)
        {
            this.RealignUIControls();
        }

        /// <summary>
        /// Positions the step controls relative to the centre of the tab control's client area. For
        /// example, a 600 by 400 client area gives a centre of 300, 200, so a 100 by 50
        /// instructions button lands at top 175, left 250.
        /// </summary>
        public void RealignUIControls()
        {
            // Any exception during layout is swallowed, leaving controls at whatever positions had
            // already been set.
            try
            {
                // Integer division truncates, so an odd width or height puts the centre half a
                // pixel toward the top left.
                Point ptTabMiddle = new Point(this.tabControl1.ClientRectangle.Width / 2,
                                               this.tabControl1.ClientRectangle.Height / 2);

                picReadInstructions.Top = ptTabMiddle.Y - picReadInstructions.Height / 2;
                picReadInstructions.Left = ptTabMiddle.X - picReadInstructions.Width / 2;

                cboBatterySelection.Top = ptTabMiddle.Y - cboBatterySelection.Height / 2;
                cboBatterySelection.Left = ptTabMiddle.X - cboBatterySelection.Width / 2;

                // The create button sits below the combo box, separated by a gap of half the
                // button's own height.
                picCreateNewBattery.Top = cboBatterySelection.Top + cboBatterySelection.Height + (int)(picCreateNewBattery.Height * 0.5f);
                picCreateNewBattery.Left = ptTabMiddle.X - picCreateNewBattery.Width / 2;

                // The prompt label is raised 1.25 label heights above the combo box and
                // left-aligned with it.
                lblChooseBattery.Top = (int)(cboBatterySelection.Top - (lblChooseBattery.Height * 1.25f));
                lblChooseBattery.Left = cboBatterySelection.Left;

                picAddAnotherBattery.Top = ptTabMiddle.Y - picAddAnotherBattery.Height / 2;
                // Add Another Battery ends just left of centre and Finish starts just right of it,
                // each offset by 3% of the add button's width. With a 200 pixel button and a
                // centre of 300, the lefts are 94 and 306, leaving a 12 pixel gap between them.
                picAddAnotherBattery.Left = ptTabMiddle.X - (int)(picAddAnotherBattery.Width * 1.03f);

                picFinish.Top = picAddAnotherBattery.Top;
                picFinish.Left = ptTabMiddle.X + (int)(picAddAnotherBattery.Width * 0.03f);

                // The question label sits 1.5 label heights above the pair of buttons, centred
                // horizontally.
                lblMoreBatteriesQuestion.Top = picAddAnotherBattery.Top - (int)(lblMoreBatteriesQuestion.Height * 1.5f);
                lblMoreBatteriesQuestion.Left = ptTabMiddle.X - lblMoreBatteriesQuestion.Width / 2;
            }
            catch { }
        }

        /// <summary>
        /// Each of these MouseEnter handlers sets its tooltip text and makes its own tooltip the
        /// only active one, so at most one of these tooltips shows at a time.
        /// </summary>
        private void picReadInstructions_MouseEnter(object sender, EventArgs e)
        {
            this.tipReadInstructions.SetToolTip(picReadInstructions, "View Worksheet document");
            this.tipReadInstructions.Active = true;

            this.tipCommit.Active = false;
            this.tipBack.Active = false;
            this.tipNext.Active = false;
            this.tipClose.Active = false;
        }

        private void picCommit_MouseEnter(object sender, EventArgs e)
        {
            this.tipCommit.SetToolTip(picCommit, "Save changes");

            this.tipCommit.Active = true;
            this.tipBack.Active = false;
            this.tipNext.Active = false;
            this.tipClose.Active = false;

            this.tipReadInstructions.Active = false;
        }

        private void picNext_MouseEnter(object sender, EventArgs e)
        {
            this.tipNext.SetToolTip(picNext, "Go to next page");

            this.tipCommit.Active = false;
            this.tipBack.Active = false;
            this.tipNext.Active = true;
            this.tipClose.Active = false;

            this.tipReadInstructions.Active = false;
        }

        private void picBack_MouseEnter(object sender, EventArgs e)
        {
            this.tipBack.SetToolTip(picBack, "Go to previous page");

            this.tipCommit.Active = false;
            this.tipBack.Active = true;
            this.tipNext.Active = false;
            this.tipClose.Active = false;

            this.tipReadInstructions.Active = false;
        }

        private void picClose_MouseEnter(object sender, EventArgs e)
        {
            this.tipClose.SetToolTip(picClose, "Close Setup Wizard");

            this.tipCommit.Active = false;
            this.tipBack.Active = false;
            this.tipNext.Active = false;
            this.tipClose.Active = true;

            this.tipReadInstructions.Active = false;
        }

        /// <summary>
        /// Attaches or detaches the click, selection and mouse-enter handlers. Removal with new
        /// delegate instances still works, because delegates compare equal when they wrap the same
        /// method on the same target. Removing a handler that was never attached does nothing.
        /// </summary>
        private void EnableLocalControlEvents(bool bEnabled)
        {
            // wire up local events
            if (bEnabled)
            {
                // Detaching first makes a call with true repeatable: calling it twice still leaves
                // one subscription per event.
                EnableLocalControlEvents(false);

                picReadInstructions.Click += new EventHandler(picReadInstructions_Click);
                cboBatterySelection.SelectedIndexChanged += new EventHandler(cboBatterySelection_SelectedIndexChanged);
                picCreateNewBattery.Click += new EventHandler(picCreateNewBattery_Click);
                picAddAnotherBattery.Click += new EventHandler(picAddAnotherBattery_Click);
                picFinish.Click += new EventHandler(picFinish_Click);

                picClose.Click += new EventHandler(picClose_Click);
                picBack.Click += new EventHandler(picBack_Click);
                picNext.Click += new EventHandler(picNext_Click);
                picCommit.Click += new EventHandler(picCommit_Click);

                picClose.MouseEnter += new EventHandler(picClose_MouseEnter);
                picBack.MouseEnter += new EventHandler(picBack_MouseEnter);
                picNext.MouseEnter += new EventHandler(picNext_MouseEnter);
                picCommit.MouseEnter += new EventHandler(picCommit_MouseEnter);
                
            }
            else
            {
                picReadInstructions.Click -= new EventHandler(picReadInstructions_Click);
                cboBatterySelection.SelectedIndexChanged -= new EventHandler(cboBatterySelection_SelectedIndexChanged);
                picCreateNewBattery.Click -= new EventHandler(picCreateNewBattery_Click);
                picAddAnotherBattery.Click -= new EventHandler(picAddAnotherBattery_Click);
                picFinish.Click -= new EventHandler(picFinish_Click);

                picClose.Click -= new EventHandler(picClose_Click);
                picBack.Click -= new EventHandler(picBack_Click);
                picNext.Click -= new EventHandler(picNext_Click);
                picCommit.Click -= new EventHandler(picCommit_Click);

                picClose.MouseEnter -= new EventHandler(picClose_MouseEnter);
                picBack.MouseEnter -= new EventHandler(picBack_MouseEnter);
                picNext.MouseEnter -= new EventHandler(picNext_MouseEnter);
                picCommit.MouseEnter -= new EventHandler(picCommit_MouseEnter);

            }
        }

        /// <summary>
        /// Colors only the listed controls and not their children, since every call passes false
        /// for recursion. The status strip gets a tiled theme background image instead of colors.
        /// </summary>
        private void SetupThemes()
        {
            SetupThemeColors(this.tabControl1, false);
            SetupThemeColors(this.tabInstructions, false);
            SetupThemeColors(this.setup_CustomerView1, false);
            SetupThemeColors(this.setup_LocationView1, false);
            SetupThemeColors(this.tabBatterySelection, false);
            SetupThemeColors(this.setup_BatteryView1, false);
            SetupThemeColors(this.setup_StringNames1, false);
            SetupThemeColors(this.setup_StringView1, false);
            SetupThemeColors(this.tabOptionalParameters, false);
            SetupThemeColors(this.tabMoreQuestion, false);
            SetupThemeColors(this.rtfHelp, false);

            SetupThemeColors(this.setup_OptionalParameters1, false);

            this.statusStrip1.BackgroundImageLayout = ImageLayout.Tile;
            this.statusStrip1.BackgroundImage = CustomUIControls1.CustomTheme.GetStatusBarBackgroundImage();
        }

        private void SetupThemeColors(Control ctrl, bool b_isRecursive)
        {
            // Reads ctrl.Parent.Name, so each control passed in must already have a parent,
            // otherwise this line throws.
            Debug.WriteLine(string.Format("setting theme for control: '{0}' parent is: '{1}'", ctrl.Name, ctrl.Parent.Name));

            ctrl.BackColor = CustomTheme.GetCurrentThemebackgroundColor();
            ctrl.ForeColor = CustomTheme.GetCurrentFontColor();

            // With recursion on, every descendant receives the same colors, depth first.
            if (b_isRecursive && ctrl.Controls.Count > 0)
            {
                foreach (Control c in ctrl.Controls)
                {
                    SetupThemeColors(c, b_isRecursive);
                }
            }
        }

        /// <summary>
        /// Sets the title, help text and parent form caption for a step. It resets the status to
        /// Ready first, clearing any earlier error message.
        /// </summary>
        private void SetupUserGuidanceText(WizardStepEnum wizStep)
        {
            // reset statusbar to ready every time we enter a screen, we may have left the state as an error
            this.SetStatusMessage("Ready", StatusMessageLevelEnum.enInformation);

            // any panels with any special guidance needing to be added are setup here
            switch (wizStep)
            {
                // Each listed case pairs a title with an RTF resource named after the same step.
                case WizardStepEnum.enInstructions:
                    lblTitle.Text = @"Welcome";
                    try
                    {
                        // The Rtf setter throws on text that is not valid RTF, and the catch then
                        // shows a plain placeholder instead.
                        rtfHelp.Rtf = global::NewMiniBatteryExplorer.Properties.Resources.sw_Instructions;
                    }
                    catch { rtfHelp.Text = @"not rtf"; }
                    break;

                case WizardStepEnum.enCustomer:
                    lblTitle.Text = @"Customer/Region";
                    try
                    {
                        rtfHelp.Rtf = global::NewMiniBatteryExplorer.Properties.Resources.sw_Customer;
                    }
                    catch { rtfHelp.Text = @"not rtf"; }
                    break;

                case WizardStepEnum.enLocation:
                    lblTitle.Text = @"Location";
                    try
                    {
                        rtfHelp.Rtf = global::NewMiniBatteryExplorer.Properties.Resources.sw_Location;
                    }
                    catch { rtfHelp.Text = @"not rtf"; }
                    break;

                case WizardStepEnum.enBatterySelection:
                    lblTitle.Text = @"Battery Selection";
                    try
                    {
                        rtfHelp.Rtf = global::NewMiniBatteryExplorer.Properties.Resources.sw_BatterySelection;
                    }
                    catch { rtfHelp.Text = @"not rtf"; }
                    break;

                case WizardStepEnum.enBattery:
                    // The same battery tab serves both adding and editing, so the title is chosen
                    // from the edit mode: enAddNew shows the create-new title.
                    if (this.m_editMode == EditModeEnum.enAddNew)
                    {
                        lblTitle.Text = @"Create New Battery";
                    }
                    else
                    {
                        lblTitle.Text = @"Battery";
                    }
                    try
                    {
                        rtfHelp.Rtf = global::NewMiniBatteryExplorer.Properties.Resources.sw_Battery;
                    }
                    catch { rtfHelp.Text = @"not rtf"; }
                    break;

                case WizardStepEnum.enStringNames:
                    lblTitle.Text = @"Battery String Names";
                    try
                    {
                        rtfHelp.Rtf = global::NewMiniBatteryExplorer.Properties.Resources.sw_StringNames;
                    }
                    catch { rtfHelp.Text = @"not rtf"; }
                    break;

                case WizardStepEnum.enString:
                    lblTitle.Text = @"Strings Setup";
                    try
                    {
                        rtfHelp.Rtf = global::NewMiniBatteryExplorer.Properties.Resources.sw_String;
                    }
                    catch { rtfHelp.Text = @"not rtf"; }
                    break;

                case WizardStepEnum.enOptionalParameters:
                    lblTitle.Text = @"Optional Monitored Parameters";
                    try
                    {
                        rtfHelp.Rtf = global::NewMiniBatteryExplorer.Properties.Resources.sw_OptionalParameters;
                    }
                    catch { rtfHelp.Text = @"not rtf"; }
                    break;

                case WizardStepEnum.enMoreQuestion:
                    lblTitle.Text = @"Continue?";
                    try
                    {
                        rtfHelp.Rtf = global::NewMiniBatteryExplorer.Properties.Resources.sw_MoreQuestion;
                    }
                    catch { rtfHelp.Text = @"not rtf"; }
                    break;

                // Reached only for step values outside the listed cases.
                default:
                    lblTitle.Text = @"<unknown>";
                    rtfHelp.Text = @"<unknown>";
                    break;
            }

            // Requires the control to be hosted on a form. For example, the location step gives
            // the caption "Setup Wizard : Location".
            this.ParentForm.Text = string.Format(@"Setup Wizard : {0}", lblTitle.Text);

        }

        /// <summary>
        /// ValidateWizardStepAction
        /// 
        /// Checks the current wizard panel for completeness, and then checks the user's desired user action
        /// against the panel to determine if it's valid.
        /// 
        /// For example, we can't process a save when a required control doesn't have a valid value
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        private bool ValidateWizardStepAction(WizardStepActionEnum action)
        {
            // The result depends on the active step. Instructions, battery selection and the
            // closing question pass; the other steps defer to their view's validation with status
            // messages shown.
            bool isValid = true;

            // A step value not listed here leaves isValid at true.
            switch (this.ActiveWizardStep)
            {
                case WizardStepEnum.enInstructions:
                    isValid = true;
                    break;

                case WizardStepEnum.enCustomer:
                    isValid = ValidateCustomer(true);
                    break;

                case WizardStepEnum.enLocation:
                    isValid = ValidateLocation(true);
                    break;

                case WizardStepEnum.enBatterySelection:
                    isValid = ValidateBatterySelection(true);
                    break;

                case WizardStepEnum.enBattery:
                    isValid = ValidateBattery(true);
                    break;

                case WizardStepEnum.enStringNames:
                    isValid = ValidateStringNames(true);
                    break;

                case WizardStepEnum.enString:
                    isValid = ValidateString(true);
                    break;

                case WizardStepEnum.enOptionalParameters:
                    isValid = ValidateOptionalParameters(true);
                    break;

                case WizardStepEnum.enMoreQuestion:
                    isValid = true;
                    break;
            }

            return isValid;
        }

        /// <summary>
        /// Decides whether leaving the active step should save its changes. Only Back, Next and
        /// Close can prompt, and only when the step's view reports IsDirty. Yes gives
        /// enUserWantsToSave, and No on Next gives enUserForcedToSave plus an error status. No on
        /// Back or Close returns enNothingToSave, so those edits are not saved.
        /// </summary>
        private PromptToSaveResultEnum PromptUserToSaveChanges(WizardStepActionEnum action)
        {
            PromptToSaveResultEnum eResult;

            // One message box instance serves all cases, since at most one prompt is shown per
            // call.
            Form_ThemeMessageBox msg = new Form_ThemeMessageBox();
            msg.BoxType = Form_ThemeMessageBox.MsgBoxType.YES_NO;

            DialogResult dr = DialogResult.No;
            msg.StatusText = @"Changes have been made, would you like to commit the changes? Failure to do so will result in your changes being lost. Commit changes?";
            // The default result covers clean views, steps without a prompt and actions other than
            // Back, Next or Close.
            eResult = PromptToSaveResultEnum.enNothingToSave;

            // prompt if we're changing panels
            if (WizardStepActionEnum.enBack == action ||
                WizardStepActionEnum.enNext == action ||
                WizardStepActionEnum.enClose == action)
            {
                switch (this.ActiveWizardStep)
                {
                    case WizardStepEnum.enCustomer:
                        // The prompt appears only if the view reports unsaved changes; a clean
                        // view keeps the default result.
                        if (this.m_customerView.IsDirty)
                        {
                            dr = msg.ShowDialog(this);
                            if (DialogResult.Yes == dr)
                            {
                                eResult = PromptToSaveResultEnum.enUserWantsToSave;
                            }
                            else
                            {
                                if (WizardStepActionEnum.enNext == action)
                                {
                                    eResult = PromptToSaveResultEnum.enUserForcedToSave;
                                    this.SetStatusMessage(@"Can't continue with the next wizard step unless you save.", StatusMessageLevelEnum.enError);
                                }
                            }
                        }
                        break;

                    case WizardStepEnum.enLocation:
                        if (this.m_locationView.IsDirty)
                        {
                            dr = msg.ShowDialog(this);
                            if (DialogResult.Yes == dr)
                            {
                                eResult = PromptToSaveResultEnum.enUserWantsToSave;
                            }
                            else 
                            { 
                                if (WizardStepActionEnum.enNext == action)
                                {
                                    eResult = PromptToSaveResultEnum.enUserForcedToSave;
                                    this.SetStatusMessage(@"Can't continue with the next wizard step unless you save.", StatusMessageLevelEnum.enError);
                                }
                            }
                        }
                        break;

                    case WizardStepEnum.enBatterySelection:
                        // user can't make any changes here, so we have no prompt

                        break;

                    case WizardStepEnum.enBattery:
                        if (this.m_batteryView.IsDirty)
                        {
                            dr = msg.ShowDialog(this);
                            if (DialogResult.Yes == dr)
                            {
                                eResult = PromptToSaveResultEnum.enUserWantsToSave;
                            }
                            else 
                            {
                                if (WizardStepActionEnum.enNext == action)
                                {
                                    eResult = PromptToSaveResultEnum.enUserForcedToSave;
                                    this.SetStatusMessage(@"Can't continue with the next wizard step unless you save.", StatusMessageLevelEnum.enError);
                                }
                            }
                        }
                        break;

                    case WizardStepEnum.enStringNames:
                        // handled within the panel itself
                        break;

                    case WizardStepEnum.enString:
                        if (this.m_stringView.IsDirty)
                        {
                            dr = msg.ShowDialog(this);
                            if (DialogResult.Yes == dr)
                            {
                                eResult = PromptToSaveResultEnum.enUserWantsToSave;
                            }
                            else
                            {
                                if (WizardStepActionEnum.enNext == action)
                                {
                                    eResult = PromptToSaveResultEnum.enUserForcedToSave;
                                    this.SetStatusMessage(@"Can't continue with the next wizard step unless you save.", StatusMessageLevelEnum.enError);
                                }
                            }
                        }
                        break;

                    // Unlike the other prompting steps, declining here on Next does not force a
                    // save, so the user can move past optional parameters without committing.
                    case WizardStepEnum.enOptionalParameters:
                        if (this.m_optionalParametersView.IsDirty)
                        {
                            dr = msg.ShowDialog(this);
                            if (DialogResult.Yes == dr)
                            {
                                eResult = PromptToSaveResultEnum.enUserWantsToSave;
                            }
                        }
                        break;

                    case WizardStepEnum.enMoreQuestion:
                        // handled by special action buttons on the page itself, no support in this framework
                        break;
                }
            }

            return eResult;
        }

        /// <summary>
        /// SaveWizardStep
        /// 
        /// Persists the data being shown on the current wizard panel and then writes the configuration file,
        /// unless the configuration file is only being sent.
        /// </summary>
        /// <returns></returns>
        private bool SaveWizardStep(WizardStepEnum wizardStep)
        {
            // Battery selection and the closing question have nothing to save and count as done,
            // as does any unlisted step.
            bool bDone = true;

            // this is the actual save of data part
            try
            {
                // A false result from a step save skips the configuration file write below.
                switch (wizardStep)
                {
                    case WizardStepEnum.enCustomer:
                        bDone = OnSaveCustomer();
                        break;

                    case WizardStepEnum.enLocation:
                        bDone = OnSaveLocation();
                        break;

                    case WizardStepEnum.enBatterySelection:
                        break;

                    case WizardStepEnum.enBattery:
                        bDone = OnSaveBattery();
                        break;

                    case WizardStepEnum.enStringNames:
                        bDone = OnSaveStringNames();
                        break;

                    case WizardStepEnum.enString:
                        bDone = OnSaveString();
                        break;

                    case WizardStepEnum.enOptionalParameters:
                        bDone = OnSaveOptionalParameters();
                        break;

                    case WizardStepEnum.enMoreQuestion:
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failing step save is logged and counts as not done.
                bDone = false;
                // The exception goes only to debug output; the user sees no message for a failed
                // step save.
                System.Diagnostics.Debug.WriteLine(string.Format(@"SetupWizard_Panel::SaveWizardStep() has failed: {0}", ex.ToString()));
            }

            // best effort
            try
            {
                // The file is written only after a successful step save, and this method never
                // writes it in send mode.
                if (bDone && Enum_ActionMode.enSendConfigFile != this.m_actionMode)
                {
                    m_vowMgr.Save(mstr_configFileName);
                }
            }
            catch
            {
                // A failure writing the file is reported but leaves the return value alone. For
                // example, a successful step save followed by a write error still returns true.
                new Form_ThemeMessageBox()
                {
                    BoxType = Form_ThemeMessageBox.MsgBoxType.OK,
                    StatusText = string.Format(@"Hardware updated, but there was an error updating the configuration file: '{0}'", mstr_configFileName),
                }.ShowDialog(this);
            }


            return bDone;
        }

        /// <summary>
        /// Dispatches to the leave handler of the step being left, chosen by current.
        /// </summary>
        private void OnLeaveWizardStep(WizardStepEnum current, WizardStepEnum next)
        {
            switch (current)
            {
                case WizardStepEnum.enInstructions:
                    OnInstructionsStepLeave();
                    break;

                case WizardStepEnum.enCustomer:
                    OnCustomerStepLeave();
                    break;

                case WizardStepEnum.enLocation:
                    OnLocationStepLeave();
                    break;

                case WizardStepEnum.enBatterySelection:
                    OnBatterySelectionStepLeave();
                    break;

                case WizardStepEnum.enBattery:
                    OnBatteryStepLeave();
                    break;

                case WizardStepEnum.enStringNames:
                    OnStringNamesStepLeave();
                    break;

                case WizardStepEnum.enString:
                    OnStringStepLeave();
                    break;

                case WizardStepEnum.enOptionalParameters:
                    OnOptionalParametersStepLeave();
                    break;

                case WizardStepEnum.enMoreQuestion:
                    OnMoreQuestionStepLeave();
                    break;
            }
        }

        /// <summary>
        /// The step is the tab control's selected index cast to WizardStepEnum, so the enum values
        /// and the tab page order must stay in step with each other.
        /// </summary>
        private WizardStepEnum ActiveWizardStep
        {
            get
            {
                return (WizardStepEnum)tabControl1.SelectedIndex;
            }
            set
            {
                // before we do anything, let the old panel wrap up stuff, like releaseing
                // any handles it needs to clean up
                OnLeaveWizardStep((WizardStepEnum)tabControl1.SelectedIndex, value);
                // The leave call above must run while SelectedIndex still holds the old step.
                // Guidance text is updated next and the tab switches, and only then does the enter
                // handler run with the new page selected.
                this.SetupUserGuidanceText(value);
                tabControl1.SelectTab((int)value);

                // set this page up with setup guidance and first control
                switch (value)
                {
                    case WizardStepEnum.enInstructions:
                        OnInstructionsStep();
                        break;

                    case WizardStepEnum.enCustomer:
                        OnCustomerStep();
                        break;

                    case WizardStepEnum.enLocation:
                        OnLocationStep();
                        break;

                    case WizardStepEnum.enBatterySelection:
                        OnBatterySelectionStep();
                        break;

                    case WizardStepEnum.enBattery:
                        OnBatteryStep();
                        break;

                    case WizardStepEnum.enStringNames:
                        OnStringNamesStep();
                        break;

                    case WizardStepEnum.enString:
                        OnStringStep();
                        break;

                    case WizardStepEnum.enOptionalParameters:
                        OnOptionalParametersStep();
                        break;

                    case WizardStepEnum.enMoreQuestion:
                        OnMoreQuestionStep();
                        break;
                }
            }
        }

        /// <summary>
        /// Runs the view's own validation. On failure it optionally shows the reason as a warning
        /// and returns false. On success it resets the status to Ready even when bDisplayErrorMsg
        /// is false, so a passing check clears an earlier warning.
        /// </summary>
        private bool ValidateView(IView view, bool bDisplayErrorMsg)
        {
            bool bIsValid = true;

            ViewValidationResult vr = view.ValidateUserInput();

            // Any result code other than enPassed counts as a failure.
            if (!(vr.ResultCode == ViewValidationResult.ResultEnum.enPassed))
            {
                if (bDisplayErrorMsg)
                {
                    this.SetStatusMessage(vr.Reason, StatusMessageLevelEnum.enWarning);
                }
                return false;
            }
            else
            {
                this.SetStatusMessage(@"Ready", StatusMessageLevelEnum.enInformation);
            }

            return bIsValid;
        }

        /// <summary>
        /// These wrappers each hand their matching view to ValidateView and return its answer.
        /// </summary>
        private bool ValidateCustomer(bool bDisplayErrorMsg)
        {
            bool bIsValid = true;

            bIsValid = ValidateView(this.m_customerView, bDisplayErrorMsg);


            return bIsValid;
        }

        private bool ValidateLocation(bool bDisplayErrorMsg)
        {
            bool bIsValid = true;

            bIsValid = ValidateView(this.m_locationView, bDisplayErrorMsg);

            return bIsValid;
        }

        /// <summary>
        /// Battery selection has no user input to check here, so it always passes.
        /// </summary>
        private bool ValidateBatterySelection(bool bDisplayErrorMsg)
        {
            bool bIsValid = true;
            return bIsValid;
        }

        private bool ValidateBattery(bool bDisplayErrorMsg)
        {
            bool bIsValid = true;

            bIsValid = ValidateView(this.m_batteryView, bDisplayErrorMsg);

            return bIsValid;

        }

        private bool ValidateStringNames(bool bDisplayErrorMsg)
        {
            bool bIsValid = true;

            bIsValid = ValidateView(this.m_stringNamesView, bDisplayErrorMsg);

            return bIsValid;
        }

        private bool ValidateString(bool bDisplayErrorMsg)
        {
            bool bIsValid = true;

            bIsValid = ValidateView(this.m_stringView, bDisplayErrorMsg);

            return bIsValid;

        }

        private bool ValidateOptionalParameters(bool bDisplayErrorMsg)
        {
            bool bIsValid = true;

            bIsValid = ValidateView(this.m_optionalParametersView, bDisplayErrorMsg);

            return bIsValid;
        }

    }
}
