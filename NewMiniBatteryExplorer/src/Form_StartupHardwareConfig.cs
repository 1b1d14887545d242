using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CustomUIControls1;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// The hardware configuration wizard's window. Its pages follow
    /// Enum_StartupHardwareConfigWizardPage (the tab order must match it): welcome, network
    /// rebuild/detect, string assignment, intertier assignment, summary report and module
    /// configuration. The hardware map below the pages shows on the assignment pages, the
    /// configuration map on the configuration page. Like the other startup wizard windows it only
    /// raises one event per page and button; CStartup_HardwareConfigMod moves between the pages.
    /// </summary>
    public class Form_StartupHardwareConfig : Form, IStartup_HardwareConfigWizardView
    {
        private Enum_HardwareConfigWizardMode m_wizardMode;
        private IStartup_AssignStringView m_assignStringView;
        private IStartup_ChangeHWConfigView m_changeHWConfigView;
        private IStartup_HWConfigView m_hardwareConfigView;
        private IStartup_HWView m_hardwareMapView;
        private IStartup_AssignIntertier m_assignIntertiersView;

        private ThemeButton m_btnClose;
        private ThemeButton m_btnBack;
        private ThemeButton m_btnNext;
        private ThemeButton m_btnCommit;
        private ThemeButton m_btnFinish;
        private ThemeButton m_btnRebuildNetwork;
        private ThemeButton m_btnAddNewHardware;
        private ThemeButton m_btnViewReport;

        private Panel pnlHeader;
        private Label lblWizardTitle;
        private PictureBox picLogo;
        private Panel pnlButtons;
        private PictureBox picClose;
        private PictureBox picBack;
        private PictureBox picNext;
        private PictureBox picCommit;
        private PictureBox picFinish;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private Label lblWizardHelp;
        private SplitContainer splitContainerWizardAndHWMap;
        private NewMiniBatteryExplorer.Controls.SetupWizard_Controls.WizardPagesTabControl tabControl1;
        private TabPage tabPage1;
        private Label lblWelcomeTitle;
        private TabPage tabPage2;
        private Label lblAutoConfig;
        private PictureBox picRebuildNetwork;
        private PictureBox picAddNewHardware;
        private TabPage tabPage3;
        private NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_AssignString startup_AssignString1;
        private TabPage tabPage4;
        private NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_AssignIntertiers startup_AssignIntertiers1;
        private TabPage tabPage5;
        private Label lblSummary;
        private PictureBox picViewReport;
        private TabPage tabPage6;
        private NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_ChangeHWConfig startup_ChangeHWConfig1;
        private NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_HWView startup_HWView1;
        private NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_HWConfig startup_HWConfig1;
        private HelpProvider helpProvider1;

        public Form_StartupHardwareConfig()
        {
            InitializeComponent();

            m_wizardMode = Enum_HardwareConfigWizardMode.enNormal;
            m_assignStringView = startup_AssignString1;
            m_changeHWConfigView = startup_ChangeHWConfig1;
            m_hardwareConfigView = startup_HWConfig1;
            m_hardwareMapView = startup_HWView1;
            m_assignIntertiersView = startup_AssignIntertiers1;

            // Both maps draw the same rows, which the presenter fills through the hardware map.
            startup_HWConfig1.Rows = startup_HWView1.Rows;
            startup_HWConfig1.Root = startup_HWView1.Root;

            this.BackColor = CustomTheme.GetCurrentThemebackgroundColor();
            this.ForeColor = CustomTheme.GetCurrentFontColor();
            statusStrip1.BackgroundImage = CustomTheme.GetStatusBarBackgroundImage();
            statusStrip1.Items[0].ForeColor = this.ForeColor;

            picLogo.ClientSize = CustomTheme.GetCalnorixLogoImageSmallTransparentBlack().Size;
            picLogo.BackgroundImage = CustomTheme.GetCalnorixLogoImageSmallTransparentBlack();

            m_btnClose = new ThemeButton(picClose, "Close");
            m_btnBack = new ThemeButton(picBack, "<< Back");
            m_btnNext = new ThemeButton(picNext, "Next >>");
            m_btnCommit = new ThemeButton(picCommit, "Apply");
            m_btnFinish = new ThemeButton(picFinish, "Finish");
            m_btnRebuildNetwork = new ThemeButton(picRebuildNetwork, "Rebuild Network");
            m_btnAddNewHardware = new ThemeButton(picAddNewHardware, "Detect Network");
            m_btnViewReport = new ThemeButton(picViewReport, "View Report");

            helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
            helpProvider1.SetHelpKeyword(this, "BEH_USING_SYS_STARTUP_WIZ.htm");
            helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
        }

        private void InitializeComponent()
        {
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblWizardTitle = new System.Windows.Forms.Label();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.picClose = new System.Windows.Forms.PictureBox();
            this.picBack = new System.Windows.Forms.PictureBox();
            this.picNext = new System.Windows.Forms.PictureBox();
            this.picCommit = new System.Windows.Forms.PictureBox();
            this.picFinish = new System.Windows.Forms.PictureBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblWizardHelp = new System.Windows.Forms.Label();
            this.splitContainerWizardAndHWMap = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new NewMiniBatteryExplorer.Controls.SetupWizard_Controls.WizardPagesTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lblWelcomeTitle = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lblAutoConfig = new System.Windows.Forms.Label();
            this.picRebuildNetwork = new System.Windows.Forms.PictureBox();
            this.picAddNewHardware = new System.Windows.Forms.PictureBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.startup_AssignString1 = new NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_AssignString();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.startup_AssignIntertiers1 = new NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_AssignIntertiers();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.lblSummary = new System.Windows.Forms.Label();
            this.picViewReport = new System.Windows.Forms.PictureBox();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.startup_ChangeHWConfig1 = new NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_ChangeHWConfig();
            this.startup_HWView1 = new NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_HWView();
            this.startup_HWConfig1 = new NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_HWConfig();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.pnlHeader.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerWizardAndHWMap)).BeginInit();
            this.splitContainerWizardAndHWMap.Panel1.SuspendLayout();
            this.splitContainerWizardAndHWMap.Panel2.SuspendLayout();
            this.splitContainerWizardAndHWMap.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.Controls.Add(this.lblWizardTitle);
            this.pnlHeader.Controls.Add(this.picLogo);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.ForeColor = System.Drawing.Color.Black;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(1000, 62);
            // 
            // lblWizardTitle
            // 
            this.lblWizardTitle.AutoSize = true;
            this.lblWizardTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblWizardTitle.Location = new System.Drawing.Point(12, 20);
            this.lblWizardTitle.Name = "lblWizardTitle";
            this.lblWizardTitle.Text = "Welcome";
            // 
            // picLogo
            // 
            this.picLogo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picLogo.Location = new System.Drawing.Point(905, 5);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(88, 52);
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.pnlButtons.Controls.Add(this.picClose);
            this.pnlButtons.Controls.Add(this.picBack);
            this.pnlButtons.Controls.Add(this.picNext);
            this.pnlButtons.Controls.Add(this.picCommit);
            this.pnlButtons.Controls.Add(this.picFinish);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(1000, 62);
            // 
            // picClose
            // 
            this.picClose.Location = new System.Drawing.Point(16, 13);
            this.picClose.Name = "picClose";
            this.picClose.Size = new System.Drawing.Size(126, 36);
            this.picClose.Click += new System.EventHandler(this.picClose_Click);
            // 
            // picBack
            // 
            this.picBack.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picBack.Location = new System.Drawing.Point(466, 13);
            this.picBack.Name = "picBack";
            this.picBack.Size = new System.Drawing.Size(126, 36);
            this.picBack.Click += new System.EventHandler(this.picBack_Click);
            // 
            // picNext
            // 
            this.picNext.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picNext.Location = new System.Drawing.Point(598, 13);
            this.picNext.Name = "picNext";
            this.picNext.Size = new System.Drawing.Size(126, 36);
            this.picNext.Click += new System.EventHandler(this.picNext_Click);
            // 
            // picCommit
            // 
            this.picCommit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picCommit.Location = new System.Drawing.Point(730, 13);
            this.picCommit.Name = "picCommit";
            this.picCommit.Size = new System.Drawing.Size(126, 36);
            this.picCommit.Click += new System.EventHandler(this.picCommit_Click);
            // 
            // picFinish
            // 
            this.picFinish.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picFinish.Location = new System.Drawing.Point(862, 13);
            this.picFinish.Name = "picFinish";
            this.picFinish.Size = new System.Drawing.Size(126, 36);
            this.picFinish.Click += new System.EventHandler(this.picFinish_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripStatusLabel1 });
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = "Ready";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblWizardHelp
            // 
            this.lblWizardHelp.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblWizardHelp.Name = "lblWizardHelp";
            this.lblWizardHelp.Padding = new System.Windows.Forms.Padding(10);
            this.lblWizardHelp.Size = new System.Drawing.Size(250, 500);
            // 
            // splitContainerWizardAndHWMap
            // 
            this.splitContainerWizardAndHWMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerWizardAndHWMap.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerWizardAndHWMap.Name = "splitContainerWizardAndHWMap";
            this.splitContainerWizardAndHWMap.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerWizardAndHWMap.Panel1.Controls.Add(this.tabControl1);
            this.splitContainerWizardAndHWMap.Panel2.Controls.Add(this.startup_HWView1);
            this.splitContainerWizardAndHWMap.Panel2.Controls.Add(this.startup_HWConfig1);
            this.splitContainerWizardAndHWMap.Size = new System.Drawing.Size(750, 500);
            this.splitContainerWizardAndHWMap.SplitterDistance = 290;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.tabPage1.Controls.Add(this.lblWelcomeTitle);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "tabPage1";
            // 
            // lblWelcomeTitle
            // 
            this.lblWelcomeTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWelcomeTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblWelcomeTitle.Name = "lblWelcomeTitle";
            this.lblWelcomeTitle.Text = "Welcome to the Hardware Configuration Wizard";
            this.lblWelcomeTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.tabPage2.Controls.Add(this.lblAutoConfig);
            this.tabPage2.Controls.Add(this.picRebuildNetwork);
            this.tabPage2.Controls.Add(this.picAddNewHardware);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "tabPage2";
            // 
            // lblAutoConfig
            // 
            this.lblAutoConfig.Location = new System.Drawing.Point(20, 20);
            this.lblAutoConfig.Name = "lblAutoConfig";
            this.lblAutoConfig.Size = new System.Drawing.Size(600, 60);
            this.lblAutoConfig.Text = "Rebuild Network clears all battery string assignments and discovers the hardware again.\r\nDetect Network finds hardware added to the system and keeps the assignments.";
            // 
            // picRebuildNetwork
            // 
            this.picRebuildNetwork.Location = new System.Drawing.Point(60, 100);
            this.picRebuildNetwork.Name = "picRebuildNetwork";
            this.picRebuildNetwork.Size = new System.Drawing.Size(126, 36);
            this.picRebuildNetwork.Click += new System.EventHandler(this.picRebuildNetwork_Click);
            // 
            // picAddNewHardware
            // 
            this.picAddNewHardware.Location = new System.Drawing.Point(220, 100);
            this.picAddNewHardware.Name = "picAddNewHardware";
            this.picAddNewHardware.Size = new System.Drawing.Size(126, 36);
            this.picAddNewHardware.Click += new System.EventHandler(this.picAddNewHardware_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.AutoScroll = true;
            this.tabPage3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.tabPage3.Controls.Add(this.startup_AssignString1);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "tabPage3";
            // 
            // startup_AssignString1
            // 
            this.startup_AssignString1.Location = new System.Drawing.Point(3, 3);
            this.startup_AssignString1.Name = "startup_AssignString1";
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.tabPage4.Controls.Add(this.startup_AssignIntertiers1);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "tabPage4";
            // 
            // startup_AssignIntertiers1
            // 
            this.startup_AssignIntertiers1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.startup_AssignIntertiers1.Name = "startup_AssignIntertiers1";
            // 
            // tabPage5
            // 
            this.tabPage5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.tabPage5.Controls.Add(this.lblSummary);
            this.tabPage5.Controls.Add(this.picViewReport);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "tabPage5";
            // 
            // lblSummary
            // 
            this.lblSummary.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblSummary.Location = new System.Drawing.Point(20, 40);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(600, 60);
            this.lblSummary.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picViewReport
            // 
            this.picViewReport.Location = new System.Drawing.Point(257, 120);
            this.picViewReport.Name = "picViewReport";
            this.picViewReport.Size = new System.Drawing.Size(126, 36);
            this.picViewReport.Click += new System.EventHandler(this.picViewReport_Click);
            // 
            // tabPage6
            // 
            this.tabPage6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.tabPage6.Controls.Add(this.startup_ChangeHWConfig1);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Text = "tabPage6";
            // 
            // startup_ChangeHWConfig1
            // 
            this.startup_ChangeHWConfig1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.startup_ChangeHWConfig1.Name = "startup_ChangeHWConfig1";
            // 
            // startup_HWView1
            // 
            this.startup_HWView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.startup_HWView1.Name = "startup_HWView1";
            // 
            // startup_HWConfig1
            // 
            this.startup_HWConfig1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.startup_HWConfig1.Name = "startup_HWConfig1";
            // 
            // Form_StartupHardwareConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.ClientSize = new System.Drawing.Size(1000, 650);
            this.Controls.Add(this.splitContainerWizardAndHWMap);
            this.Controls.Add(this.lblWizardHelp);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.pnlHeader);
            this.ForeColor = System.Drawing.Color.White;
            this.MinimumSize = new System.Drawing.Size(900, 600);
            this.Name = "Form_StartupHardwareConfig";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Startup Wizard --Hardware Configuration";
            this.Load += new System.EventHandler(this.Form_StartupHardwareConfig_Load);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.splitContainerWizardAndHWMap.Panel1.ResumeLayout(false);
            this.splitContainerWizardAndHWMap.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerWizardAndHWMap)).EndInit();
            this.splitContainerWizardAndHWMap.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Opens on the welcome page, or on the intertier page when only intertiers are assigned.
        /// </summary>
        private void Form_StartupHardwareConfig_Load(object sender, EventArgs e)
        {
            CurrentPage = (m_wizardMode == Enum_HardwareConfigWizardMode.enAssignIntertiers) ? Enum_StartupHardwareConfigWizardPage.enAssignIntertier
                                                                                             : Enum_StartupHardwareConfigWizardPage.enHome;
        }

        /// <summary>
        /// Sets the page's default buttons and map, then raises its load event, so the presenter
        /// adjusts what it needs.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Enum_StartupHardwareConfigWizardPage page = CurrentPage;
            bool intertiersOnly = (m_wizardMode == Enum_HardwareConfigWizardMode.enAssignIntertiers);

            picBack.Visible = !intertiersOnly;
            picBack.Enabled = (page != Enum_StartupHardwareConfigWizardPage.enHome);
            picNext.Visible = !intertiersOnly && (page != Enum_StartupHardwareConfigWizardPage.enSummaryReport);
            picNext.Enabled = true;
            picFinish.Visible = (page == Enum_StartupHardwareConfigWizardPage.enSummaryReport);
            picFinish.Enabled = true;
            picCommit.Visible = (page == Enum_StartupHardwareConfigWizardPage.enAssignIntertier);
            picCommit.Enabled = false;

            splitContainerWizardAndHWMap.Panel2Collapsed = (page != Enum_StartupHardwareConfigWizardPage.enAssignString &&
                                                            page != Enum_StartupHardwareConfigWizardPage.enAssignIntertier &&
                                                            page != Enum_StartupHardwareConfigWizardPage.enHardwareConfig);
            startup_HWConfig1.Visible = (page == Enum_StartupHardwareConfigWizardPage.enHardwareConfig);
            startup_HWView1.Visible = !startup_HWConfig1.Visible;

            switch (page)
            {
                case Enum_StartupHardwareConfigWizardPage.enHome: Raise(OnHomePage_Load); break;
                case Enum_StartupHardwareConfigWizardPage.enAutoConfigStart: Raise(OnAutoConfigStartPage_Load); break;
                case Enum_StartupHardwareConfigWizardPage.enAssignString: Raise(OnAssignStringPage_Load); break;
                case Enum_StartupHardwareConfigWizardPage.enAssignIntertier: Raise(OnAssignIntertier_Load); break;
                case Enum_StartupHardwareConfigWizardPage.enSummaryReport: Raise(OnSummaryReportPage_Load); break;
                case Enum_StartupHardwareConfigWizardPage.enHardwareConfig:
                    Raise(OnConfigHWPage_Load);
                    startup_HWConfig1.UpdateView();
                    break;
            }
        }

        private void Raise(EventHandler handler)
        {
            if (null != handler) handler(this, EventArgs.Empty);
        }

        private void picClose_Click(object sender, EventArgs e)
        {
            switch (CurrentPage)
            {
                case Enum_StartupHardwareConfigWizardPage.enHome: Raise(OnHomePage_CloseSelected); break;
                case Enum_StartupHardwareConfigWizardPage.enAutoConfigStart: Raise(OnAutoConfigStartPage_CloseSelected); break;
                case Enum_StartupHardwareConfigWizardPage.enAssignString: Raise(OnAssignStringPage_CloseSelected); break;
                case Enum_StartupHardwareConfigWizardPage.enAssignIntertier: Raise(OnAssignIntertier_CloseSelected); break;
                case Enum_StartupHardwareConfigWizardPage.enSummaryReport: Raise(OnSummaryReportPage_CloseSelected); break;
                case Enum_StartupHardwareConfigWizardPage.enHardwareConfig: Raise(OnConfigHWPage_CloseSelected); break;
            }
        }

        private void picBack_Click(object sender, EventArgs e)
        {
            switch (CurrentPage)
            {
                case Enum_StartupHardwareConfigWizardPage.enAutoConfigStart: Raise(OnAutoConfigStartPage_BackSelected); break;
                case Enum_StartupHardwareConfigWizardPage.enAssignString: Raise(OnAssignStringPage_BackSelected); break;
                case Enum_StartupHardwareConfigWizardPage.enAssignIntertier: Raise(OnAssignIntertier_BackSelected); break;
                case Enum_StartupHardwareConfigWizardPage.enSummaryReport: Raise(OnSummaryReportPage_BackSelected); break;
                case Enum_StartupHardwareConfigWizardPage.enHardwareConfig: Raise(OnConfigHWPage_BackSelected); break;
            }
        }

        private void picNext_Click(object sender, EventArgs e)
        {
            switch (CurrentPage)
            {
                case Enum_StartupHardwareConfigWizardPage.enHome: Raise(OnHomePage_NextSelected); break;
                case Enum_StartupHardwareConfigWizardPage.enAutoConfigStart: Raise(OnAutoConfigStartPage_NextSelected); break;
                case Enum_StartupHardwareConfigWizardPage.enAssignString: Raise(OnAssignStringPage_NextSelected); break;
                case Enum_StartupHardwareConfigWizardPage.enAssignIntertier: Raise(OnAssignIntertier_NextSelected); break;
                case Enum_StartupHardwareConfigWizardPage.enHardwareConfig: Raise(OnConfigHWPage_NextSelected); break;
            }
        }

        private void picCommit_Click(object sender, EventArgs e)
        {
            switch (CurrentPage)
            {
                case Enum_StartupHardwareConfigWizardPage.enAssignString: Raise(OnAssignStringPage_CommitSelected); break;
                case Enum_StartupHardwareConfigWizardPage.enAssignIntertier: Raise(OnAssignIntertier_CommitSelected); break;
                case Enum_StartupHardwareConfigWizardPage.enHardwareConfig: Raise(OnConfigHWPage_CommitSelected); break;
            }
        }

        private void picFinish_Click(object sender, EventArgs e)
        {
            if (CurrentPage == Enum_StartupHardwareConfigWizardPage.enSummaryReport)
                Raise(OnSummaryReportPage_FinishSelected);
        }

        private void picRebuildNetwork_Click(object sender, EventArgs e)
        {
            Raise(OnAutoConfigStartPage_ResetSelected);
        }

        private void picAddNewHardware_Click(object sender, EventArgs e)
        {
            Raise(OnAutoConfigStartPage_AddNewHardwareSelected);
        }

        private void picViewReport_Click(object sender, EventArgs e)
        {
            Raise(OnSummaryReportPage_ViewReportSelected);
        }

        #region IStartup_HardwareConfigWizardView Members

        /// <summary>
        /// Setting the page shown again still raises its load event.
        /// </summary>
        public Enum_StartupHardwareConfigWizardPage CurrentPage
        {
            get { return (Enum_StartupHardwareConfigWizardPage)tabControl1.SelectedIndex; }
            set
            {
                int oldIndex = tabControl1.SelectedIndex;
                tabControl1.SelectedIndex = (int)value;
                if (oldIndex == (int)value)
                    tabControl1_SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        public Enum_HardwareConfigWizardMode WizardMode
        {
            get { return m_wizardMode; }
            set { m_wizardMode = value; }
        }

        public void SetButtonEnable(Enum_StartupHardwareConfigWizardButtons wizardButton, bool b_enabled)
        {
            PictureBox btn = GetButton(wizardButton);
            if (null != btn) btn.Enabled = b_enabled;
        }

        public void SetButtonVisible(Enum_StartupHardwareConfigWizardButtons wizardButton, bool b_visible)
        {
            PictureBox btn = GetButton(wizardButton);
            if (null != btn) btn.Visible = b_visible;
        }

        /// <summary>
        /// The wizard has no separate Start button; it returns null.
        /// </summary>
        private PictureBox GetButton(Enum_StartupHardwareConfigWizardButtons wizardButton)
        {
            switch (wizardButton)
            {
                case Enum_StartupHardwareConfigWizardButtons.enClose: return picClose;
                case Enum_StartupHardwareConfigWizardButtons.enBack: return picBack;
                case Enum_StartupHardwareConfigWizardButtons.enNext: return picNext;
                case Enum_StartupHardwareConfigWizardButtons.enCommit: return picCommit;
                case Enum_StartupHardwareConfigWizardButtons.enFinish: return picFinish;
                case Enum_StartupHardwareConfigWizardButtons.enRebuildNetwork: return picRebuildNetwork;
                case Enum_StartupHardwareConfigWizardButtons.enAddNewHardware: return picAddNewHardware;
                default: return null;
            }
        }

        public event EventHandler OnHomePage_CloseSelected;
        public event EventHandler OnHomePage_NextSelected;
        public event EventHandler OnAutoConfigStartPage_CloseSelected;
        public event EventHandler OnAutoConfigStartPage_ResetSelected;
        public event EventHandler OnAutoConfigStartPage_AddNewHardwareSelected;
        public event EventHandler OnAutoConfigStartPage_BackSelected;
        public event EventHandler OnAutoConfigStartPage_NextSelected;
        public event EventHandler OnAssignStringPage_CloseSelected;
        public event EventHandler OnAssignStringPage_BackSelected;
        public event EventHandler OnAssignStringPage_NextSelected;
        public event EventHandler OnAssignStringPage_CommitSelected;
        public event EventHandler OnAssignIntertier_CloseSelected;
        public event EventHandler OnAssignIntertier_BackSelected;
        public event EventHandler OnAssignIntertier_NextSelected;
        public event EventHandler OnAssignIntertier_CommitSelected;
        public event EventHandler OnSummaryReportPage_ViewReportSelected;
        public event EventHandler OnSummaryReportPage_CloseSelected;
        public event EventHandler OnSummaryReportPage_BackSelected;
        public event EventHandler OnSummaryReportPage_FinishSelected;
        public event EventHandler OnConfigHWPage_NextSelected;
        public event EventHandler OnConfigHWPage_BackSelected;
        public event EventHandler OnConfigHWPage_CloseSelected;
        public event EventHandler OnConfigHWPage_CommitSelected;
        public event EventHandler OnConfigHWPage_Load;
        public event EventHandler OnHomePage_Load;
        public event EventHandler OnAutoConfigStartPage_Load;
        public event EventHandler OnAssignStringPage_Load;
        public event EventHandler OnAssignIntertier_Load;
        public event EventHandler OnSummaryReportPage_Load;
        public event EventHandler OnCellSelected;

        /// <summary>
        /// Modal with the main window as owner; returns when the wizard closes.
        /// </summary>
        public void ShowView()
        {
            ShowDialog(MainApplicationForm.currentInstance);
        }

        public void CloseView()
        {
            Close();
        }

        public void SetStatusText(string str_text)
        {
            statusStrip1.Items[0].Text = str_text;
            statusStrip1.Update();
        }

        public void SetWizardPageTitle(string str_text)
        {
            lblWizardTitle.Text = str_text;
        }

        /// <summary>
        /// The help pane shows plain text; RTF markup is not rendered.
        /// </summary>
        public void SetWizardPageHelp(string str_text, bool b_isRTF)
        {
            lblWizardHelp.Text = str_text;
        }

        public void SetSummaryPageText(string str_text)
        {
            lblSummary.Text = str_text;
        }

        public IStartup_AssignStringView AssignStringView
        {
            get { return m_assignStringView; }
            set { m_assignStringView = value; }
        }

        public IStartup_ChangeHWConfigView ChangeHWConfigView
        {
            get { return m_changeHWConfigView; }
            set { m_changeHWConfigView = value; }
        }

        public IStartup_HWConfigView HardwareConfigView
        {
            get { return m_hardwareConfigView; }
            set { m_hardwareConfigView = value; }
        }

        public IStartup_HWView HardwareMapView
        {
            get { return m_hardwareMapView; }
            set { m_hardwareMapView = value; }
        }

        public IStartup_AssignIntertier AssignIntertiersView
        {
            get { return m_assignIntertiersView; }
            set { m_assignIntertiersView = value; }
        }

        #endregion
    }
}
