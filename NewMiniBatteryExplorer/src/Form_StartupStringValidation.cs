/*
 * Runs a multi-page wizard form as a passive view: the tab control's selected index is cast to
 * Enum_StartupStringValidationWizardPage, and every Close, Back, Next, Apply/Finish, Send Report
 * and View Report click becomes an event tied to the current page, left for subscribers to act on.
 * Each page change goes through tabControl1_SelectedIndexChanged, which resets the button
 * defaults, sets the title, help text and panel layout, raises that page's Load event, lays out
 * page controls and marks the view dirty. m_prevPage carries the last page between these calls, so
 * the validation pages can tell a real page switch from a refresh. Load and the CurrentPage setter
 * both call the handler directly when the index does not change, because the tab control raises no
 * event then.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using NewMiniBatteryExplorer.Controls.Views;

using CustomUIControls1;
using System.Linq;

namespace NewMiniBatteryExplorer
{
  public partial class Form_StartupStringValidation : Form, IStartup_StringValidationView, IView
  {
    #region Private Fields
    /// <summary>
    /// Set by DoDataChanged on every page change and cleared only by UpdateView and UpdateData, so
    /// IsDirty reports whether a page switch happened since the last of those calls.
    /// </summary>
    private bool mb_isDirty = false;

    /// <summary>
    /// Wrappers that give each picture box a themed caption; text goes through these, while Enabled
    /// and Visible are set on the picture boxes.
    /// </summary>
    private ThemeButton m_btnClose;
    private ThemeButton m_btnBack;
    private ThemeButton m_btnNext;
    private ThemeButton m_btnCommit;
    private ThemeButton m_btnStringValidationNotes;
    private ThemeButton m_btnSendReport;
    private ThemeButton m_btnViewReport;

    /// <summary>
    /// Page views reached through their interfaces; the constructor points them at the controls
    /// that InitializeComponent builds, and the public properties below can swap them.
    /// </summary>
    private IStartup_SelectStringView m_selectStringView;
    private IStartup_ValidationEngineerInfoView m_validationEngineerInfoView;
    private IStartup_ValidateSAMView m_SAMValidationView;
    private IStartup_ValidateBAMView m_BAMValidationView;
    private IStartup_ResistanceTestView m_ResistanceTestView;
    private IStartup_HWView m_hardwareMapView;

    /// <summary>
    /// Page shown before the current one. The SAM and BAM branches rebuild help text and layout
    /// only when this differs from the page being shown.
    /// </summary>
    private Enum_StartupStringValidationWizardPage m_prevPage;

    #endregion

    #region Constructors
    public Form_StartupStringValidation()
    {
      // Must run first: every field set below refers to controls created here.
      InitializeComponent();

      // Points F1 help at the compiled help file beside the executable; the page keywords set in
      // InitializeComponent are looked up in this file.
      helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");

      mb_isDirty = false;

      // These assignments work only because the designer controls implement the page interfaces; a
      // presenter can then read or replace each page without knowing the concrete control types.
      m_selectStringView = startup_SelectString1;
      m_validationEngineerInfoView = startup_AgentInfo1;
      m_SAMValidationView = startup_ValidateSAM1;
      m_BAMValidationView = startup_ValidateBAM1;
      m_hardwareMapView = startup_HWView1;

      // Theme colours replace the fixed grey and white from the designer, so the whole form
      // follows the current theme.
      this.BackColor = CustomTheme.GetCurrentThemebackgroundColor();
      this.ForeColor = CustomTheme.GetCurrentFontColor();

      statusStrip1.BackgroundImage = CustomTheme.GetStatusBarBackgroundImage();
      // Items[0] is the single status label, the same item that SetStatusText writes to.
      statusStrip1.Items[0].ForeColor = this.ForeColor;
      statusStrip1.Items[0].BackColor = Color.Transparent;

      // Each ThemeButton draws its caption on the given picture box; picCommit starts as Apply and
      // becomes Finish on the completion page.
      m_btnClose = new ThemeButton(picClose, "Close");
      m_btnBack = new ThemeButton(picBack, "<< Back");
      m_btnNext = new ThemeButton(picNext, "Next >>");
      m_btnCommit = new ThemeButton(picCommit, "Apply");
      m_btnStringValidationNotes = new ThemeButton(picStringValidationNotes, "Notes");
      m_btnSendReport = new ThemeButton(picSendReport, "Send Report");
      m_btnViewReport = new ThemeButton(picViewReport, "View Report");


      picLogo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      // The logo box takes the size of the theme image, so DoResize can place it by its actual
      // width and height.
      picLogo.ClientSize = CustomTheme.GetCalnorixLogoImageSmallTransparentBlack().Size;
      picLogo.BackgroundImage = CustomUIControls1.CustomTheme.GetCalnorixLogoImageSmallTransparentBlack();
      this.MinimumSize = new Size(600, 400);

      // The header and button-strip splitters are locked because DoResize computes their positions
      // on every resize.
      splitContainer1.IsSplitterFixed = true;
      splitContainer2.IsSplitterFixed = true;

      // With Panel1 fixed, resizing the form keeps the wizard pages at the same height and gives
      // the extra space to the hardware map below them.
      splitContainerWizardAndHWMap.IsSplitterFixed = false;
      splitContainerWizardAndHWMap.FixedPanel = FixedPanel.Panel1;

      helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Runs once when the form first loads, after the constructor and before the first paint.
    /// </summary>
    private void Form_StartupStringValidation_Load(object sender, EventArgs e)
    {
      // Sizes the layout before any page logic runs, so page controls are placed against real
      // panel sizes.
      DoResize();
      // Minus one matches no page, so the first handler run counts as a page change and any SAM or
      // BAM branch builds its help text.
      m_prevPage = (Enum_StartupStringValidationWizardPage)(-1);
      tabControl1.SelectedIndex = 0;
      // Setting SelectedIndex to the index it already has (0, from the designer) raises no
      // SelectedIndexChanged, so the handler is called directly to set up the welcome page.
      tabControl1_SelectedIndexChanged(this, System.EventArgs.Empty);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Hidden keeps the designer from writing this interface property into InitializeComponent.
    /// </summary>
    [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IStartup_HWView HardwareMap
    {
      get { return m_hardwareMapView; }
      set { m_hardwareMapView = value; }
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Lays out the header, the wizard area and the button strip from the current client size;
    /// called on Load and on every Resize.
    /// </summary>
    private void DoResize()
    {
      // Pins the logo 5 pixels from the right edge. For a client width of 1021 and a logo width of
      // 88 it lands at 1021 - 88 - 5 = 928.
      picLogo.Left = ClientSize.Width - picLogo.Width - 5;
      picLogo.Top = 5;

      // The header height follows the logo: a logo 52 high at Top 5 gives a splitter distance of 5
      // + 52 + 5 = 62.
      splitContainer1.SplitterDistance = picLogo.Top + picLogo.Height + 5;

      // Sizes the pages area to the bottom of the SAM control plus the splitter width. With the
      // designer values (Top 3, height 269, default splitter width 4) that is 272 + 4 = 276. The
      // hardware map gets the rest.
      splitContainerWizardAndHWMap.SplitterDistance = startup_ValidateSAM1.Bottom + splitContainerWizardAndHWMap.SplitterWidth;

      // Makes the button strip under splitContainer2 the same height as the header, taken from the
      // bottom of the container.
      splitContainer2.SplitterDistance = splitContainer2.Height - splitContainer1.SplitterDistance;

      // Centres Close vertically in the button strip, using integer halves: a 62 high strip and a
      // 36 high button give Top 31 - 18 = 13.
      picClose.Top = splitContainer2.Panel2.Height / 2 - picClose.Height / 2;

      // The other buttons copy Close's Top so they stay in one row; their Right anchors keep them
      // horizontally in place.
      picStringValidationNotes.Top = picBack.Top = picNext.Top = picCommit.Top = picClose.Top;

      ResizeWizardPageControls(CurrentPage);
    }

    /// <summary>
    /// Centres a control in its parent's client area with integer division. It does nothing if the
    /// control has no parent.
    /// </summary>
    private void CenterControlRelativeToParent(Control ctrl)
    {
      if (null == ctrl.Parent) return;

      int w = ctrl.Parent.ClientRectangle.Width;
      int h = ctrl.Parent.ClientRectangle.Height;
      // Example: a 450 wide label in a 747 wide tab page gets Left 373 - 225 = 148.
      ctrl.Left = w / 2 - ctrl.Width / 2;
      ctrl.Top = h / 2 - ctrl.Height / 2;
    }

    #endregion

    #region Private Event Handlers
    /// <summary>
    /// Every size change, including maximize and restore, redoes the full layout.
    /// </summary>
    private void Form_StartupStringValidation_Resize(object sender, EventArgs e)
    {
      DoResize();
    }

    /// <summary>
    /// Close is forwarded as the event for the page shown; nothing happens if no one subscribes.
    /// </summary>
    private void picClose_Click(object sender, EventArgs e)
    {
      // The cast relies on the tab order matching the integer values of the page enum.
      Enum_StartupStringValidationWizardPage page = (Enum_StartupStringValidationWizardPage)tabControl1.SelectedIndex;
      switch (page)
      {
        case Enum_StartupStringValidationWizardPage.enHome:          if (OnHomePage_CloseSelected != null) OnHomePage_CloseSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enSelectString:          if (OnSelectStringPage_CloseSelected != null) OnSelectStringPage_CloseSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enAgentInfo:             if (OnAgentInfoPage_CloseSelected != null) OnAgentInfoPage_CloseSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enValidateSAM:                if (OnSAMPage_CloseSelected != null) OnSAMPage_CloseSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enValidateBAM:                if (OnBAMPage_CloseSelected != null) OnBAMPage_CloseSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enStringComplete:          if (OnStringCompletePage_CloseSelected != null) OnStringCompletePage_CloseSelected(this, System.EventArgs.Empty); break;

        default:
          break;
      }
    }


    /// <summary>
    /// Back is ignored on the welcome page; on every other page it raises that page's Back event
    /// and leaves navigation to the subscriber.
    /// </summary>
    private void picBack_Click(object sender, EventArgs e)
    {
      Enum_StartupStringValidationWizardPage page = (Enum_StartupStringValidationWizardPage)tabControl1.SelectedIndex;
      switch (page)
      {
        case Enum_StartupStringValidationWizardPage.enHome: break;
        case Enum_StartupStringValidationWizardPage.enSelectString:             if (OnSelectStringPage_BackSelected != null) OnSelectStringPage_BackSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enAgentInfo:                if (OnAgentInfoPage_BackSelected != null) OnAgentInfoPage_BackSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enValidateSAM:             if (OnSAMPage_BackSelected != null) OnSAMPage_BackSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enValidateBAM:             if (OnBAMPage_BackSelected != null) OnBAMPage_BackSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enStringComplete:             if (OnStringCompletePage_BackSelected != null) OnStringCompletePage_BackSelected(this, System.EventArgs.Empty); break;

        default:
          break;
      }
    }

    /// <summary>
    /// Next raises a per-page event only; the tab changes when a subscriber sets CurrentPage.
    /// </summary>
    private void picNext_Click(object sender, EventArgs e)
    {
      Enum_StartupStringValidationWizardPage page = (Enum_StartupStringValidationWizardPage)tabControl1.SelectedIndex;
      switch (page)
      {
        case Enum_StartupStringValidationWizardPage.enHome:           if (OnHomePage_NextSelected != null) OnHomePage_NextSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enSelectString:            if (OnSelectStringPage_NextSelected != null) OnSelectStringPage_NextSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enAgentInfo:               if (OnAgentInfoPage_NextSelected != null) OnAgentInfoPage_NextSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enValidateSAM:               if (OnSAMPage_NextSelected != null) OnSAMPage_NextSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enValidateBAM:               if (OnBAMPage_NextSelected != null) OnBAMPage_NextSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enStringComplete:               if (OnStringCompletePage_NextSelected != null) OnStringCompletePage_NextSelected(this, System.EventArgs.Empty); break;

        default:
          break;
      }
    }

    /// <summary>
    /// The same picture box is Apply on the agent and validation pages and Finish on the completion
    /// page, so its click raises a commit event or the Finish event depending on the page. It is
    /// hidden on the first two pages and does nothing there.
    /// </summary>
    private void picCommit_Click(object sender, EventArgs e)
    {
      Enum_StartupStringValidationWizardPage page = (Enum_StartupStringValidationWizardPage)tabControl1.SelectedIndex;
      switch (page)
      {
        case Enum_StartupStringValidationWizardPage.enHome:          break;
        case Enum_StartupStringValidationWizardPage.enSelectString:          break;
        case Enum_StartupStringValidationWizardPage.enAgentInfo:             if (OnAgentInfoPage_CommitSelected != null) OnAgentInfoPage_CommitSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enValidateSAM:                if (OnSAMPage_CommitSelected != null) OnSAMPage_CommitSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enValidateBAM:              if (OnBAMPage_CommitSelected != null) OnBAMPage_CommitSelected(this, System.EventArgs.Empty); break;
        case Enum_StartupStringValidationWizardPage.enStringComplete:          if (OnStringCompletePage_FinishSelected != null) OnStringCompletePage_FinishSelected(this, System.EventArgs.Empty); break;

        default:
          break;
      }
    }

    /// <summary>
    /// Raised whatever page is shown; the button sits on the completion tab, so in practice it is
    /// clicked only there.
    /// </summary>
    private void picSendReport_Click(object sender, EventArgs e)
    {
      if (OnStringCompletePage_SendReportSelected != null) OnStringCompletePage_SendReportSelected(this, System.EventArgs.Empty);
    }

    /// <summary>
    /// Central page-setup routine: called by the tab control, by Load and by the CurrentPage
    /// setter.
    /// </summary>
    private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // put corresponding text in the help ctrl
      Enum_StartupStringValidationWizardPage page = (Enum_StartupStringValidationWizardPage)tabControl1.SelectedIndex;

      // set defaults
      picCommit.Visible = false;
      // Defaults are reset on every call, so a page that does not set them gets Apply and an empty
      // subtitle even when the previous page was the completion page.
      m_btnCommit.Text = "Apply";
      lblWizardSubTitle.Text = "";

      switch (page)
      {
        case Enum_StartupStringValidationWizardPage.enHome: // Welcome page
          {
            // Keeps the help column open and collapses the hardware map; only the two validation
            // pages show the map.
            splitContainer3.Panel2Collapsed = false;
            splitContainerWizardAndHWMap.Panel2Collapsed = true;
            lblWizardTitle.Text = "Welcome";
              lblWizardHelp.Text = 
              "String Validation Wizard\r\n\r\nThe String Validation wizard displays the string information for the Battery Xplorer user. "+
              "This wizard guides the user through the process of commissioning the battery monitoring equipment. Upon successful completion of the startup, the wizard provides a package data "+
              "set that must be sent to startup@vendor.example to register and take advantage of the full equipment warranty. Failure to send this report to Calnorix will result in only a maximum 12 month warranty."+
              "\r\n\r\nClick Next to begin.";

            // Page Load events fire after the form's defaults are set, so a subscriber can
            // override the title, subtitle or button state through the public methods.
            if (null != OnHomePage_Load) OnHomePage_Load(this, System.EventArgs.Empty);
          } break;

        case Enum_StartupStringValidationWizardPage.enSelectString:
          {
            splitContainer3.Panel2Collapsed = false;
            splitContainerWizardAndHWMap.Panel2Collapsed = true;
            lblWizardTitle.Text = "Select Battery String to Validate";
            lblWizardHelp.Text = "Select Battery String to Validate\r\n\r\nThe select battery string to validate gives the status of the battery string information for the Battery Xplorer user. "+
              "This wizard guides the user through the process of commissioning the battery monitoring equipment. "+
              "Upon successful completion of the startup, the wizard provides a package data set that must be sent to startup@vendor.example to "+
              "register and take advantage of the full equipment warranty. Failure to send this report to Calnorix will result in only a maximum 12 month warranty.\r\n\r\nClick Next to proceed through the wizard.";
            if (null != OnSelectStringPage_Load) OnSelectStringPage_Load(this, System.EventArgs.Empty);
          } break;

        case Enum_StartupStringValidationWizardPage.enAgentInfo:
          {
            splitContainer3.Panel2Collapsed = false;
            splitContainerWizardAndHWMap.Panel2Collapsed = true;
            picCommit.Visible = true;
            lblWizardTitle.Text = "String Validation Agent Information";
              lblWizardSubTitle.Text = string.Format("Selected Battery String: '{0}'", "str");
            lblWizardHelp.Text = "String Validation Agent Information\r\n\r\nEnter the agent name and other agent information. Entries can be made to all fields in this window.\r\n\r\n"+
              "This wizard guides the user through the process of commissioning the battery monitoring equipment. Upon successful completion of the startup, the wizard provides a package data set that must be "+
              "sent to startup@vendor.example to register and take advantage of the full equipment warranty. Failure to send this report to Calnorix will result in only a maximum 12 month warranty.\r\n\r\nWhen all entries are complete, click Apply, then Next.";
            if (null != OnAgentInfoPage_Load) OnAgentInfoPage_Load(this, System.EventArgs.Empty);
          } break;

        case Enum_StartupStringValidationWizardPage.enValidateSAM:
          {
              // Help text and panel layout are rebuilt only when arriving from another page; a
              // refresh through CurrentPage on the same page keeps them.
              if (m_prevPage != page)
              {
                  // The container stays hidden while both panel collapse states change, so the
                  // intermediate layouts are not painted.
                  splitContainer3.Visible = false;
                  splitContainer3.Panel2Collapsed = false;
                  splitContainerWizardAndHWMap.Panel2Collapsed = false;
                  lblWizardHelp.Text = "String Validation\r\n\r\nThis String Validation wizard allows you to view and validate details for a string. " +
                  "Verify the system parameter hardware components on the string of the battery monitoring system.\r\n\r\n" +
                  "Select the device in the lower panel, to view the following information:" +
                  "\r\n\r\n- Device information includes the model number, serial number, boot and flash firmware version, address ID, hardware revision, and tag ID information. " +
                  "To change the Tag ID, enter the devices tag identification number and press Enter." +
                  "\r\n\r\n- Hardware status shows the status of the selected device. Typical statuses such as powered up and operational, maintenance mode and scan mode are a few of the statuses shown." +
                  "\r\n\r\n- Readings Validation area for the device shows the parameter names, readings from the device, actual input, and validation results. " +
                  "Manually check the current and temperature readings and enter the input into the appropriate fields and press Enter. " +
                  "When the actual input is within the specified reading range, the validation will result in a pass. " +
                  "If the validation results are out of range the validation will result in a fail." +
                  "\r\n\r\nNote: If an optional parameter is selected in the Battery String View, " +
                  "those parameters will need to pass the validation for the string validation wizard to complete. " +
                  "If no optional parameters are selected in the Battery String View, then any unselected parameters will be N/A not applicable and unavailable to add input and the validation will pass." +
                  "\r\n\r\nAfter the device is validated, click Apply, and then click Next. Repeat for all strings. After all devices are validated, click Next to validate the next device." +
                  "\r\n\r\nNote: The 'S' at the end of the device name is specifying System Parameters and the 'B' at the end " +
                  "of the device name is specifying Battery Parameters. In the case of integrated hardware, two components are being shown as one device.";
              }
              picCommit.Visible = true;
              lblWizardTitle.Text = "UXSM # of # Validation";
              lblWizardSubTitle.Text = string.Format("Selected Battery String: '{0}'", "str");
            if (null != OnSAMPage_Load) OnSAMPage_Load(this, System.EventArgs.Empty);
            // In this branch the container is shown again only after OnSAMPage_Load returns, so
            // subscribers run while it is still hidden on a real page switch.
            if (!splitContainer3.Visible) //need to do this, or everything gets messed up.
            {
                splitContainer3.Visible = true;
            }
          } break;
              
        case Enum_StartupStringValidationWizardPage.enValidateBAM:
          {
              // Same check as on the SAM page: rebuilt only on arrival from a different page.
              if (m_prevPage != page)
              {
                  splitContainer3.Visible = false;
                  splitContainer3.Panel2Collapsed = false;
                  // Unlike the SAM branch, the container is made visible again before the hardware
                  // map panel is expanded and before the Load event fires.
                  splitContainer3.Visible = true;
                  splitContainerWizardAndHWMap.Panel2Collapsed = false;
                  lblWizardHelp.Text = "String Validation\r\n\r\nThe String Validation wizard allows you to view and validate details of each device. " +
                    "Verify all hardware components on the string of the battery monitoring system." +
                    "\r\n\r\nSelect each device in the lower panel, to view the following information:" +
                    "\r\n\r\n- Device information includes the model number, serial number, boot and flash firmware version, address ID, hardware revision, and tag ID information. " +
                    "To change the Tag ID, enter the devices tag identification number and press Enter." +
                    "\r\n\r\n- Hardware status shows the status of the selected device. Typical statuses such as Powered up and operational, maintenance mode, scan mode, resistance test verification okay are a few of the statuses shown." +
                    "\r\n\r\n- Cell validation is required, verify the actual cell/jars monitored and total cell/jar count and then check the boxes after verification." +
                    "\r\n\r\n- Readings Validation area shows the parameter name, cells to validate, readings, actual input, and validation results. " +
                    "Manually check the voltage and temperature readings and enter the input into the appropriate fields and press Enter. " +
                    "When the actual input is within the specified reading range, the validation will result in a pass. " +
                    "If the validation results are out of range the validation will result in a fail." +
                    "\r\n\r\nNote: If an optional parameter is selected in the Battery String View, " +
                    "those parameters will need to pass the validation for the string validation wizard to complete. " +
                    "If no optional parameters are selected in the Battery String View, then any unselected parameters will be N/A not applicable and unavailable to add input and the validation will pass." +
                    "\r\n\r\nNote: A resistance test is required for each battery monitor." +
                    "\r\n\r\n- In the Last Resistance Test Results area, a summary grid shows the test results for the channel number, cell/jar number, voltage, temperature, resistance, IC resistance and IT resistance for your review and analysis." +
                    "\r\n\r\nClick Apply, and then click Next after each device is validated. Repeat for all devices. After all devices are validated, click Next. The String Validation is now complete.";
              }
              picCommit.Visible = true;

              lblWizardTitle.Text =    "BAM # of # Validation";
              lblWizardSubTitle.Text = string.Format("Selected Battery String: '{0}'", "str");
            if (null != OnBAMPage_Load) OnBAMPage_Load(this, System.EventArgs.Empty);
            if (!splitContainer3.Visible) //need to do this, or everything gets messed up.
            {
                splitContainer3.Visible = true;
            }
          } break;

        case Enum_StartupStringValidationWizardPage.enStringComplete:
          {
            splitContainer3.Panel2Collapsed = false;
            splitContainerWizardAndHWMap.Panel2Collapsed = true;
            picCommit.Visible = true;
            // The only page that renames the commit button; the next page change resets it to
            // Apply.
            m_btnCommit.Text = "Finish";
            lblWizardTitle.Text = "String Validation Complete";
              lblWizardSubTitle.Text = string.Format("Selected Battery String: '{0}'", "str");
            lblWizardHelp.Text = "String Validation Complete\r\n\r\n" +
              "If additional strings are available, click Next to validate. When all string validations are complete, click Finish to close the window. " +
              "The string validation is complete.";
            if (null != OnStringCompletePage_Load) OnStringCompletePage_Load(this, System.EventArgs.Empty);
          } break;
      }
      // Runs after the page branch so that centring uses the label sizes the branch has just set.
      ResizeWizardPageControls(page);
      // Every page change, including a refresh of the same page, marks the view dirty and raises
      // DataChangedEvent.
      DoDataChanged();
      // Stored last, so during the Load events above m_prevPage still holds the page being left.
      m_prevPage = page;
    }

    /// <summary>
    /// Centres the welcome and completion labels and the two report buttons, then stacks the report
    /// buttons under the completion label.
    /// </summary>
    private void ResizeWizardPageControls(Enum_StartupStringValidationWizardPage page)
    {
      CenterControlRelativeToParent(lblWelcomeTitle);
      CenterControlRelativeToParent(lblLastPageTitle);
      CenterControlRelativeToParent(picSendReport);
      CenterControlRelativeToParent(picViewReport);
      // Send Report goes half its own height below the label: a label at Top 74, 60 high, and a 36
      // high button give 74 + 60 + 18 = 152.
      picSendReport.Top = lblLastPageTitle.Top + lblLastPageTitle.Height + picSendReport.Height / 2;
      // View Report goes one button height plus a fifth of it below, truncated to an int: 152 + 36
      // + 7 = 195.
      picViewReport.Top = picSendReport.Top + picSendReport.Height + (int)(0.2*picSendReport.Height);
      // Lists the names of the selected tab's controls to the debug output; Debug.WriteLine is
      // compiled only in DEBUG builds.
      foreach (Control ctrl in tabControl1.SelectedTab.Controls)
      {
        Debug.WriteLine(ctrl.Name);
      }
    }

    #endregion

    #region Protected Methods
    /// <summary>
    /// Sets the dirty flag before raising the event, so a handler that reads IsDirty sees true.
    /// </summary>
    private void DoDataChanged()
    {
      mb_isDirty = true;
      if (DataChangedEvent != null) DataChangedEvent(this, System.EventArgs.Empty);
    }

    #endregion

    #region Public Properties
    /// <summary>
    /// The getter casts the selected tab index to the page enum, so it depends on the same tab
    /// order as the click handlers.
    /// </summary>
    public Enum_StartupStringValidationWizardPage CurrentPage
    {
      get { return (Enum_StartupStringValidationWizardPage)tabControl1.SelectedIndex; }
      set
      {
        int newIndex = (int)value;
        int oldIndex = this.tabControl1.SelectedIndex;
        // m_prevPage is set before the index changes so the handler, which SelectedIndex raises at
        // once, compares against the page being left.
        m_prevPage = (Enum_StartupStringValidationWizardPage)oldIndex;
        tabControl1.SelectedIndex = newIndex;
        // The tab control raises no event when the index stays the same. The handler is then
        // called directly, with m_prevPage equal to the page, so the SAM and BAM branches skip
        // their rebuild but still raise their Load event.
        if (newIndex == oldIndex)
        {
          tabControl1_SelectedIndexChanged(this, System.EventArgs.Empty);
        }
      }
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// Enabled is set on the picture box; enCommit and enFinish both target picCommit because one
    /// box serves as both buttons.
    /// </summary>
    public void SetButtonEnable(Enum_StartupStringValidationWizardButtons wizardButton, bool b_enabled)
    {
      switch (wizardButton)
      {
        case Enum_StartupStringValidationWizardButtons.enBack: picBack.Enabled = b_enabled;         break;
        case Enum_StartupStringValidationWizardButtons.enClose: picClose.Enabled = b_enabled;       break;
        case Enum_StartupStringValidationWizardButtons.enCommit: picCommit.Enabled = b_enabled;     break;
        case Enum_StartupStringValidationWizardButtons.enFinish: picCommit.Enabled = b_enabled;     break;
        case Enum_StartupStringValidationWizardButtons.enNext: picNext.Enabled = b_enabled;         break;
      }
    }

    /// <summary>
    /// Text goes through the ThemeButton wrappers. A text set for enCommit or enFinish lasts only
    /// until the next page change, which resets it to Apply or Finish.
    /// </summary>
    public void SetButtonText(Enum_StartupStringValidationWizardButtons wizardButton, string str_text)
    {
      switch (wizardButton)
      {
        case Enum_StartupStringValidationWizardButtons.enBack: m_btnBack.Text = str_text;      break;
        case Enum_StartupStringValidationWizardButtons.enClose: m_btnClose.Text = str_text;    break;
        case Enum_StartupStringValidationWizardButtons.enCommit: m_btnCommit.Text = str_text;  break;
        case Enum_StartupStringValidationWizardButtons.enFinish: m_btnCommit.Text = str_text;  break;
        case Enum_StartupStringValidationWizardButtons.enNext: m_btnNext.Text = str_text;      break;
      }
    }

    // IStartup_StringValidationView Events
    public event EventHandler OnHomePage_CloseSelected;
    /// <summary>
    /// Per-page button events, raised only by the click handlers for the page shown when the click
    /// happens.
    /// </summary>
    public event EventHandler OnHomePage_NextSelected;
    public event EventHandler OnSelectStringPage_CloseSelected;
    public event EventHandler OnSelectStringPage_NextSelected;
    public event EventHandler OnSelectStringPage_BackSelected;
    public event EventHandler OnAgentInfoPage_CloseSelected;
    public event EventHandler OnAgentInfoPage_BackSelected;
    public event EventHandler OnAgentInfoPage_NextSelected;
    public event EventHandler OnAgentInfoPage_CommitSelected;
    public event EventHandler OnSAMPage_CloseSelected;
    public event EventHandler OnSAMPage_BackSelected;
    public event EventHandler OnSAMPage_NextSelected;
    public event EventHandler OnSAMPage_CommitSelected;
    public event EventHandler OnBAMPage_CloseSelected;
    public event EventHandler OnBAMPage_BackSelected;
    public event EventHandler OnBAMPage_NextSelected;
    public event EventHandler OnBAMPage_CommitSelected;
    public event EventHandler OnStringCompletePage_CloseSelected;
    public event EventHandler OnStringCompletePage_BackSelected;
    public event EventHandler OnStringCompletePage_NextSelected;
    public event EventHandler OnStringCompletePage_FinishSelected;
    public event EventHandler OnStringCompletePage_SendReportSelected;
    public event EventHandler OnStringCompletePage_ViewReportSelected;

    // IMainView methods

    public void ShowView()
    {
      // Shows the form modally, owned by the main application form; the call returns only after
      // the form closes.
      ShowDialog(MainApplicationForm.currentInstance);
    }

    public void CloseView()
    {
      // Closing a modal form ends the ShowDialog call begun in ShowView.
      Close();
    }

    public void SetStatusText(string str_text)
    {
      // Invalidate followed by Update repaints the strip at once, so the text shows even while the
      // UI thread is still busy with the caller's work.
      statusStrip1.Items[0].Text = str_text;
      statusStrip1.Items[0].Invalidate();
      statusStrip1.Invalidate();
      statusStrip1.Update();
    }

    // IStartup_WizardView
    public void SetWizardPageTitle(string str_text)
    {
      // Overrides the title that the page-change handler sets; call it after the page's Load
      // event, since the next page change overwrites it.
      lblWizardTitle.Text = str_text;
    }

    public void SetWizardPageSubTitle(string str_text)
    {
      lblWizardSubTitle.Text = str_text;
    }

    public void SetWizardPageHelp(string str_text, bool b_isRTF)
    {
      throw new Exception("The method or operation is not implemented.");
    }

    // events
    public event EventHandler OnHomePage_Load;
    /// <summary>
    /// These Load events, with OnHomePage_Load above, are raised from
    /// tabControl1_SelectedIndexChanged once per call, including same-page refreshes through
    /// CurrentPage.
    /// </summary>
    public event EventHandler OnSelectStringPage_Load;
    public event EventHandler OnAgentInfoPage_Load;
    public event EventHandler OnSAMPage_Load;
    public event EventHandler OnBAMPage_Load;
    public event EventHandler OnStringCompletePage_Load;

    // properties
    // IStartup_SelectStringView
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IStartup_SelectStringView SelectStringView
    {
      get
      {
        return m_selectStringView;
      }

      set
      {
        m_selectStringView = value;
      }
    }

    // IStartup_ValidationEngineerInfoView
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IStartup_ValidationEngineerInfoView ValidationEngineerView
    {
      get
      {
        return m_validationEngineerInfoView;
      }

      set
      {
        m_validationEngineerInfoView = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IStartup_ValidateSAMView SAMValidationView
    {
      get
      {
        return m_SAMValidationView;
      }

      set
      {
        m_SAMValidationView = value;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IStartup_ValidateBAMView BAMValidationView
    {
      get
      {
        return m_BAMValidationView;
      }

      set
      {
        m_BAMValidationView = value;
      }
    }

    #endregion

    #region IView implementation
    /// <summary>
    /// Raised by DoDataChanged on each page change.
    /// </summary>
    public event EventHandler DataChangedEvent;
    public bool IsDirty
    {
      get
      {
        return mb_isDirty;
      }
    }

    public void UpdateView()
    {
      // Clears the dirty flag; only the next page change sets it again.
      mb_isDirty = false;
    }

    public void UpdateData()
    {
      mb_isDirty = false;
    }

    public ViewValidationResult ValidateUserInput()
    {
      ViewValidationResult vvr = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
      return vvr;
    }

    public void EnableEvents(bool b_enabled)
    {
      if (b_enabled)
      {
      }
      else
      {
      }
    }

    /// <summary>
    /// Forwards a click on the View Report button, which sits in the hardware map panel, as the
    /// completion page's view-report event.
    /// </summary>
    private void picViewReport_Click(object sender, EventArgs e)
    {
        if (OnStringCompletePage_ViewReportSelected != null)
        {
            OnStringCompletePage_ViewReportSelected(this, System.EventArgs.Empty);
        }
    }

    #endregion
  }
}
