using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CustomUIControls1;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// The install validation wizard's window: a welcome page, the install check-off list and the
    /// equipment owner's information. Like Form_StartupStringValidation it only raises one event
    /// per page and button; CStartup_InstallValidationMod moves between the pages.
    /// </summary>
    public class Form_StartupInstallValidation : Form, IStartup_InstallValidationWizardView
    {
        private IStartup_CheckoffListPageView m_checkoffListView;
        private IStartup_EquipmentOwnerInfoView m_equipmentOwnerInfoView;

        private ThemeButton m_btnClose;
        private ThemeButton m_btnBack;
        private ThemeButton m_btnNext;
        private ThemeButton m_btnCommit;
        private ThemeButton m_btnFinish;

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
        private NewMiniBatteryExplorer.Controls.SetupWizard_Controls.WizardPagesTabControl tabControl1;
        private TabPage tabPage1;
        private Label lblWelcomeTitle;
        private TabPage tabPage2;
        private NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_CheckoffList startup_CheckoffList1;
        private TabPage tabPage3;
        private NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_EquipmentOwnerInfo startup_EquipmentOwnerInfo1;
        private HelpProvider helpProvider1;

        public Form_StartupInstallValidation()
        {
            InitializeComponent();

            m_checkoffListView = startup_CheckoffList1;
            m_equipmentOwnerInfoView = startup_EquipmentOwnerInfo1;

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
            this.tabControl1 = new NewMiniBatteryExplorer.Controls.SetupWizard_Controls.WizardPagesTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lblWelcomeTitle = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.startup_CheckoffList1 = new NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_CheckoffList();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.startup_EquipmentOwnerInfo1 = new NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_EquipmentOwnerInfo();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.pnlHeader.SuspendLayout();
            this.pnlButtons.SuspendLayout();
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
            this.pnlHeader.Size = new System.Drawing.Size(760, 62);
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
            this.picLogo.Location = new System.Drawing.Point(665, 5);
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
            this.pnlButtons.Size = new System.Drawing.Size(760, 62);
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
            this.picBack.Location = new System.Drawing.Point(226, 13);
            this.picBack.Name = "picBack";
            this.picBack.Size = new System.Drawing.Size(126, 36);
            this.picBack.Click += new System.EventHandler(this.picBack_Click);
            // 
            // picNext
            // 
            this.picNext.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picNext.Location = new System.Drawing.Point(358, 13);
            this.picNext.Name = "picNext";
            this.picNext.Size = new System.Drawing.Size(126, 36);
            this.picNext.Click += new System.EventHandler(this.picNext_Click);
            // 
            // picCommit
            // 
            this.picCommit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picCommit.Location = new System.Drawing.Point(490, 13);
            this.picCommit.Name = "picCommit";
            this.picCommit.Size = new System.Drawing.Size(126, 36);
            this.picCommit.Click += new System.EventHandler(this.picCommit_Click);
            // 
            // picFinish
            // 
            this.picFinish.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.picFinish.Location = new System.Drawing.Point(622, 13);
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
            this.lblWizardHelp.Size = new System.Drawing.Size(250, 370);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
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
            this.lblWelcomeTitle.Text = "Welcome to the Installation Validation Wizard";
            this.lblWelcomeTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabPage2
            // 
            this.tabPage2.AutoScroll = true;
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.tabPage2.Controls.Add(this.startup_CheckoffList1);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "tabPage2";
            // 
            // startup_CheckoffList1
            // 
            this.startup_CheckoffList1.Location = new System.Drawing.Point(3, 3);
            this.startup_CheckoffList1.Name = "startup_CheckoffList1";
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.tabPage3.Controls.Add(this.startup_EquipmentOwnerInfo1);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "tabPage3";
            // 
            // startup_EquipmentOwnerInfo1
            // 
            this.startup_EquipmentOwnerInfo1.Location = new System.Drawing.Point(3, 3);
            this.startup_EquipmentOwnerInfo1.Name = "startup_EquipmentOwnerInfo1";
            // 
            // Form_StartupInstallValidation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.ClientSize = new System.Drawing.Size(760, 520);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.lblWizardHelp);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.pnlHeader);
            this.ForeColor = System.Drawing.Color.White;
            this.MinimumSize = new System.Drawing.Size(700, 500);
            this.Name = "Form_StartupInstallValidation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Startup Wizard --Install Validation";
            this.Load += new System.EventHandler(this.Form_StartupInstallValidation_Load);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Selecting page 0 again raises no SelectedIndexChanged, so the first page's load runs
        /// here.
        /// </summary>
        private void Form_StartupInstallValidation_Load(object sender, EventArgs e)
        {
            tabControl1.SelectedIndex = 0;
            tabControl1_SelectedIndexChanged(this, EventArgs.Empty);
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Next leads through the pages; the last page finishes instead.
            bool lastPage = (CurrentPage == Enum_StartupInstallValidationWizardPage.enOwnerInfo);
            picNext.Visible = !lastPage;
            picFinish.Visible = lastPage;
            switch (CurrentPage)
            {
                case Enum_StartupInstallValidationWizardPage.enHome: if (null != OnHomePageLoad) OnHomePageLoad(this, EventArgs.Empty); break;
                case Enum_StartupInstallValidationWizardPage.enCheckoffList: if (null != OnCheckoffListPageLoad) OnCheckoffListPageLoad(this, EventArgs.Empty); break;
                case Enum_StartupInstallValidationWizardPage.enOwnerInfo: if (null != OnEquipmentOwnerInfoPageLoad) OnEquipmentOwnerInfoPageLoad(this, EventArgs.Empty); break;
            }
        }

        private void picClose_Click(object sender, EventArgs e)
        {
            switch (CurrentPage)
            {
                case Enum_StartupInstallValidationWizardPage.enHome: if (null != OnHomePageCloseSelected) OnHomePageCloseSelected(this, EventArgs.Empty); break;
                case Enum_StartupInstallValidationWizardPage.enCheckoffList: if (null != OnCheckoffListPageCloseSelected) OnCheckoffListPageCloseSelected(this, EventArgs.Empty); break;
                case Enum_StartupInstallValidationWizardPage.enOwnerInfo: if (null != OnOwnerInfoPageCloseSelected) OnOwnerInfoPageCloseSelected(this, EventArgs.Empty); break;
            }
        }

        private void picBack_Click(object sender, EventArgs e)
        {
            switch (CurrentPage)
            {
                case Enum_StartupInstallValidationWizardPage.enCheckoffList: if (null != OnCheckoffListPageBackSelected) OnCheckoffListPageBackSelected(this, EventArgs.Empty); break;
                case Enum_StartupInstallValidationWizardPage.enOwnerInfo: if (null != OnOwnerInfoPageBackSelected) OnOwnerInfoPageBackSelected(this, EventArgs.Empty); break;
            }
        }

        private void picNext_Click(object sender, EventArgs e)
        {
            switch (CurrentPage)
            {
                case Enum_StartupInstallValidationWizardPage.enHome: if (null != OnHomePageNextSelected) OnHomePageNextSelected(this, EventArgs.Empty); break;
                case Enum_StartupInstallValidationWizardPage.enCheckoffList: if (null != OnCheckoffListPageNextSelected) OnCheckoffListPageNextSelected(this, EventArgs.Empty); break;
            }
        }

        private void picCommit_Click(object sender, EventArgs e)
        {
            switch (CurrentPage)
            {
                case Enum_StartupInstallValidationWizardPage.enCheckoffList: if (null != OnCheckoffListPageCommitSelected) OnCheckoffListPageCommitSelected(this, EventArgs.Empty); break;
                case Enum_StartupInstallValidationWizardPage.enOwnerInfo: if (null != OnOwnerInfoPageCommitSelected) OnOwnerInfoPageCommitSelected(this, EventArgs.Empty); break;
            }
        }

        private void picFinish_Click(object sender, EventArgs e)
        {
            if (CurrentPage == Enum_StartupInstallValidationWizardPage.enOwnerInfo && null != OnOwnerInfoPageFinishSelected)
                OnOwnerInfoPageFinishSelected(this, EventArgs.Empty);
        }

        #region IStartup_InstallValidationWizardView Members

        /// <summary>
        /// Setting the page shown again still raises its load event.
        /// </summary>
        public Enum_StartupInstallValidationWizardPage CurrentPage
        {
            get { return (Enum_StartupInstallValidationWizardPage)tabControl1.SelectedIndex; }
            set
            {
                int oldIndex = tabControl1.SelectedIndex;
                tabControl1.SelectedIndex = (int)value;
                if (oldIndex == (int)value)
                    tabControl1_SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        public void SetButtonEnable(Enum_StartupInstallValidationWizardButtons wizardButton, bool b_enabled)
        {
            GetButton(wizardButton).Enabled = b_enabled;
        }

        public void SetButtonVisible(Enum_StartupInstallValidationWizardButtons wizardButton, bool b_visible)
        {
            GetButton(wizardButton).Visible = b_visible;
        }

        private PictureBox GetButton(Enum_StartupInstallValidationWizardButtons wizardButton)
        {
            switch (wizardButton)
            {
                case Enum_StartupInstallValidationWizardButtons.enBack: return picBack;
                case Enum_StartupInstallValidationWizardButtons.enNext: return picNext;
                case Enum_StartupInstallValidationWizardButtons.enCommit: return picCommit;
                case Enum_StartupInstallValidationWizardButtons.enFinish: return picFinish;
                default: return picClose;
            }
        }

        public event EventHandler OnHomePageCloseSelected;
        public event EventHandler OnHomePageNextSelected;
        public event EventHandler OnCheckoffListPageCloseSelected;
        public event EventHandler OnCheckoffListPageNextSelected;
        public event EventHandler OnCheckoffListPageBackSelected;
        public event EventHandler OnCheckoffListPageCommitSelected;
        public event EventHandler OnOwnerInfoPageCloseSelected;
        public event EventHandler OnOwnerInfoPageFinishSelected;
        public event EventHandler OnOwnerInfoPageBackSelected;
        public event EventHandler OnOwnerInfoPageCommitSelected;
        public event EventHandler OnHomePageLoad;
        public event EventHandler OnCheckoffListPageLoad;
        public event EventHandler OnEquipmentOwnerInfoPageLoad;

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

        public IStartup_CheckoffListPageView CheckoffListView
        {
            get { return m_checkoffListView; }
            set { m_checkoffListView = value; }
        }

        public IStartup_EquipmentOwnerInfoView EquipmentOwnerInfoView
        {
            get { return m_equipmentOwnerInfoView; }
            set { m_equipmentOwnerInfoView = value; }
        }

        #endregion
    }
}
