namespace NewMiniBatteryExplorer
{
  partial class Form_StartupStringValidation
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_StartupStringValidation));
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
      this.picClose = new System.Windows.Forms.PictureBox();
      this.picLogo = new System.Windows.Forms.PictureBox();
      this.picBack = new System.Windows.Forms.PictureBox();
      this.picNext = new System.Windows.Forms.PictureBox();
      this.lblWizardSubTitle = new System.Windows.Forms.Label();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.lblWizardTitle = new System.Windows.Forms.Label();
      this.splitContainer2 = new System.Windows.Forms.SplitContainer();
      this.splitContainer3 = new System.Windows.Forms.SplitContainer();
      this.splitContainerWizardAndHWMap = new System.Windows.Forms.SplitContainer();
      this.tabControl1 = new NewMiniBatteryExplorer.Controls.SetupWizard_Controls.WizardPagesTabControl();
      this.tabPage1 = new System.Windows.Forms.TabPage();
      this.lblWelcomeTitle = new System.Windows.Forms.Label();
      this.tabPage2 = new System.Windows.Forms.TabPage();
      this.startup_SelectString1 = new NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_SelectString();
      this.tabPage3 = new System.Windows.Forms.TabPage();
      this.startup_AgentInfo1 = new NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_AgentInfo();
      this.tabPage4 = new System.Windows.Forms.TabPage();
      this.startup_ValidateSAM1 = new NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_ValidateSAM();
      this.tabPage5 = new System.Windows.Forms.TabPage();
      this.startup_ValidateBAM1 = new NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_ValidateBAM();
      this.tabPage6 = new System.Windows.Forms.TabPage();
      this.picSendReport = new System.Windows.Forms.PictureBox();
      this.lblLastPageTitle = new System.Windows.Forms.Label();
      this.picViewReport = new System.Windows.Forms.PictureBox();
      this.startup_HWView1 = new NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_HWView();
      this.lblWizardHelp = new System.Windows.Forms.Label();
      this.picStringValidationNotes = new System.Windows.Forms.PictureBox();
      this.picCommit = new System.Windows.Forms.PictureBox();
      this.helpProvider1 = new System.Windows.Forms.HelpProvider();
      this.statusStrip1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.picBack)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.picNext)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
      this.splitContainer2.Panel1.SuspendLayout();
      this.splitContainer2.Panel2.SuspendLayout();
      this.splitContainer2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
      this.splitContainer3.Panel1.SuspendLayout();
      this.splitContainer3.Panel2.SuspendLayout();
      this.splitContainer3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerWizardAndHWMap)).BeginInit();
      this.splitContainerWizardAndHWMap.Panel1.SuspendLayout();
      this.splitContainerWizardAndHWMap.Panel2.SuspendLayout();
      this.splitContainerWizardAndHWMap.SuspendLayout();
      this.tabControl1.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.tabPage2.SuspendLayout();
      this.tabPage3.SuspendLayout();
      this.tabPage4.SuspendLayout();
      this.tabPage5.SuspendLayout();
      this.tabPage6.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picSendReport)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.picViewReport)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.picStringValidationNotes)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.picCommit)).BeginInit();
      this.SuspendLayout();
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
      this.statusStrip1.Location = new System.Drawing.Point(0, 529);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(1021, 22);
      this.statusStrip1.TabIndex = 0;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // toolStripStatusLabel1
      // 
      this.toolStripStatusLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
      this.toolStripStatusLabel1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
      this.toolStripStatusLabel1.Size = new System.Drawing.Size(1006, 17);
      this.toolStripStatusLabel1.Spring = true;
      this.toolStripStatusLabel1.Text = "Ready";
      this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // picClose
      // 
      this.picClose.Location = new System.Drawing.Point(16, 17);
      this.picClose.Name = "picClose";
      this.picClose.Size = new System.Drawing.Size(126, 36);
      this.picClose.TabIndex = 19;
      this.picClose.TabStop = false;
      this.picClose.Click += new System.EventHandler(this.picClose_Click);
      // 
      // picLogo
      // 
      this.picLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.picLogo.Location = new System.Drawing.Point(655, 12);
      this.picLogo.Name = "picLogo";
      this.picLogo.Size = new System.Drawing.Size(88, 52);
      this.picLogo.TabIndex = 3;
      this.picLogo.TabStop = false;
      // 
      // picBack
      // 
      this.picBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.picBack.Location = new System.Drawing.Point(619, 17);
      this.picBack.Name = "picBack";
      this.picBack.Size = new System.Drawing.Size(126, 36);
      this.picBack.TabIndex = 16;
      this.picBack.TabStop = false;
      this.picBack.Click += new System.EventHandler(this.picBack_Click);
      // 
      // picNext
      // 
      this.picNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.picNext.Location = new System.Drawing.Point(751, 17);
      this.picNext.Name = "picNext";
      this.picNext.Size = new System.Drawing.Size(126, 36);
      this.picNext.TabIndex = 17;
      this.picNext.TabStop = false;
      this.picNext.Click += new System.EventHandler(this.picNext_Click);
      // 
      // lblWizardSubTitle
      // 
      this.lblWizardSubTitle.AutoSize = true;
      this.lblWizardSubTitle.BackColor = System.Drawing.Color.Transparent;
      this.lblWizardSubTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblWizardSubTitle.ForeColor = System.Drawing.Color.Black;
      this.lblWizardSubTitle.Location = new System.Drawing.Point(12, 35);
      this.lblWizardSubTitle.Margin = new System.Windows.Forms.Padding(3);
      this.lblWizardSubTitle.Name = "lblWizardSubTitle";
      this.lblWizardSubTitle.Padding = new System.Windows.Forms.Padding(3);
      this.lblWizardSubTitle.Size = new System.Drawing.Size(325, 21);
      this.lblWizardSubTitle.TabIndex = 78;
      this.lblWizardSubTitle.Text = "Battery Name: Battery_1    String Name: String_1";
      this.lblWizardSubTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer1.Location = new System.Drawing.Point(0, 0);
      this.splitContainer1.Name = "splitContainer1";
      this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
      this.splitContainer1.Panel1.Controls.Add(this.lblWizardSubTitle);
      this.splitContainer1.Panel1.Controls.Add(this.picLogo);
      this.splitContainer1.Panel1.Controls.Add(this.lblWizardTitle);
      this.splitContainer1.Panel1.ForeColor = System.Drawing.Color.Black;
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
      this.splitContainer1.Size = new System.Drawing.Size(1021, 529);
      this.splitContainer1.SplitterDistance = 68;
      this.splitContainer1.TabIndex = 2;
      // 
      // lblWizardTitle
      // 
      this.lblWizardTitle.AutoSize = true;
      this.lblWizardTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblWizardTitle.Location = new System.Drawing.Point(12, 9);
      this.lblWizardTitle.Name = "lblWizardTitle";
      this.lblWizardTitle.Size = new System.Drawing.Size(82, 20);
      this.lblWizardTitle.TabIndex = 2;
      this.lblWizardTitle.Text = "Welcome";
      // 
      // splitContainer2
      // 
      this.splitContainer2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer2.IsSplitterFixed = true;
      this.splitContainer2.Location = new System.Drawing.Point(0, 0);
      this.splitContainer2.Name = "splitContainer2";
      this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainer2.Panel1
      // 
      this.splitContainer2.Panel1.Controls.Add(this.splitContainer3);
      // 
      // splitContainer2.Panel2
      // 
      this.splitContainer2.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.splitContainer2.Panel2.Controls.Add(this.picStringValidationNotes);
      this.splitContainer2.Panel2.Controls.Add(this.picClose);
      this.splitContainer2.Panel2.Controls.Add(this.picBack);
      this.splitContainer2.Panel2.Controls.Add(this.picNext);
      this.splitContainer2.Panel2.Controls.Add(this.picCommit);
      this.splitContainer2.Panel2.ForeColor = System.Drawing.Color.Black;
      this.splitContainer2.Size = new System.Drawing.Size(1021, 457);
      this.splitContainer2.SplitterDistance = 382;
      this.splitContainer2.TabIndex = 0;
      // 
      // splitContainer3
      // 
      this.splitContainer3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.splitContainer3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer3.Location = new System.Drawing.Point(0, 0);
      this.splitContainer3.Name = "splitContainer3";
      // 
      // splitContainer3.Panel1
      // 
      this.splitContainer3.Panel1.Controls.Add(this.splitContainerWizardAndHWMap);
      // 
      // splitContainer3.Panel2
      // 
      this.splitContainer3.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.splitContainer3.Panel2.Controls.Add(this.lblWizardHelp);
      this.splitContainer3.Size = new System.Drawing.Size(1021, 382);
      this.splitContainer3.SplitterDistance = 757;
      this.splitContainer3.TabIndex = 0;
      // 
      // splitContainerWizardAndHWMap
      // 
      this.splitContainerWizardAndHWMap.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.splitContainerWizardAndHWMap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.splitContainerWizardAndHWMap.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainerWizardAndHWMap.Location = new System.Drawing.Point(0, 0);
      this.splitContainerWizardAndHWMap.Name = "splitContainerWizardAndHWMap";
      this.splitContainerWizardAndHWMap.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainerWizardAndHWMap.Panel1
      // 
      this.splitContainerWizardAndHWMap.Panel1.Controls.Add(this.tabControl1);
      // 
      // splitContainerWizardAndHWMap.Panel2
      // 
      this.splitContainerWizardAndHWMap.Panel2.Controls.Add(this.picViewReport);
      this.splitContainerWizardAndHWMap.Panel2.Controls.Add(this.startup_HWView1);
      this.splitContainerWizardAndHWMap.Size = new System.Drawing.Size(757, 382);
      this.splitContainerWizardAndHWMap.SplitterDistance = 236;
      this.splitContainerWizardAndHWMap.TabIndex = 1;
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
      this.tabControl1.Location = new System.Drawing.Point(0, 0);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(755, 234);
      this.tabControl1.TabIndex = 0;
      this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
      // 
      // tabPage1
      // 
      this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.tabPage1.Controls.Add(this.lblWelcomeTitle);
      this.helpProvider1.SetHelpKeyword(this.tabPage1, "BEH_VERIFY_HW_COMPONENTS");
      this.helpProvider1.SetHelpNavigator(this.tabPage1, System.Windows.Forms.HelpNavigator.Topic);
      this.tabPage1.Location = new System.Drawing.Point(4, 22);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
      this.helpProvider1.SetShowHelp(this.tabPage1, true);
      this.tabPage1.Size = new System.Drawing.Size(747, 208);
      this.tabPage1.TabIndex = 0;
      this.tabPage1.Text = "tabPage1";
      // 
      // lblWelcomeTitle
      // 
      this.lblWelcomeTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lblWelcomeTitle.AutoSize = true;
      this.lblWelcomeTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblWelcomeTitle.Location = new System.Drawing.Point(128, 69);
      this.lblWelcomeTitle.Name = "lblWelcomeTitle";
      this.lblWelcomeTitle.Size = new System.Drawing.Size(301, 20);
      this.lblWelcomeTitle.TabIndex = 5;
      this.lblWelcomeTitle.Text = "Welcome to String Validation Wizard";
      this.lblWelcomeTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // tabPage2
      // 
      this.tabPage2.AutoScroll = true;
      this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.tabPage2.Controls.Add(this.startup_SelectString1);
      this.tabPage2.Location = new System.Drawing.Point(4, 22);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage2.Size = new System.Drawing.Size(747, 208);
      this.tabPage2.TabIndex = 1;
      this.tabPage2.Text = "tabPage2";
      // 
      // startup_SelectString1
      // 
      this.startup_SelectString1.AutoScroll = true;
      this.startup_SelectString1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.startup_SelectString1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.startup_SelectString1.ForeColor = System.Drawing.Color.White;
      this.startup_SelectString1.Location = new System.Drawing.Point(3, 3);
      this.startup_SelectString1.Name = "startup_SelectString1";
      this.startup_SelectString1.Size = new System.Drawing.Size(741, 202);
      this.startup_SelectString1.TabIndex = 0;
      // 
      // tabPage3
      // 
      this.tabPage3.AutoScroll = true;
      this.tabPage3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.tabPage3.Controls.Add(this.startup_AgentInfo1);
      this.tabPage3.Location = new System.Drawing.Point(4, 22);
      this.tabPage3.Name = "tabPage3";
      this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage3.Size = new System.Drawing.Size(747, 208);
      this.tabPage3.TabIndex = 2;
      this.tabPage3.Text = "tabPage3";
      // 
      // startup_AgentInfo1
      // 
      this.startup_AgentInfo1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.startup_AgentInfo1.CompanyAddress = null;
      this.startup_AgentInfo1.CompanyCity = null;
      this.startup_AgentInfo1.CompanyState = null;
      this.startup_AgentInfo1.CompanyZip = null;
      this.startup_AgentInfo1.Email = null;
      this.startup_AgentInfo1.EngineerName = null;
      this.startup_AgentInfo1.ForeColor = System.Drawing.Color.White;
      this.startup_AgentInfo1.Location = new System.Drawing.Point(6, 3);
      this.startup_AgentInfo1.Name = "startup_AgentInfo1";
      this.startup_AgentInfo1.Phone = null;
      this.startup_AgentInfo1.PONumber = null;
      this.startup_AgentInfo1.Size = new System.Drawing.Size(470, 284);
      this.startup_AgentInfo1.TabIndex = 0;
      // 
      // tabPage4
      // 
      this.tabPage4.AutoScroll = true;
      this.tabPage4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.tabPage4.Controls.Add(this.startup_ValidateSAM1);
      this.tabPage4.Location = new System.Drawing.Point(4, 22);
      this.tabPage4.Name = "tabPage4";
      this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage4.Size = new System.Drawing.Size(747, 208);
      this.tabPage4.TabIndex = 3;
      this.tabPage4.Text = "tabPage4";
      // 
      // startup_ValidateSAM1
      // 
      this.startup_ValidateSAM1.AmbientTemperature1FromDevice = 0F;
      this.startup_ValidateSAM1.AmbientTemperature1Result = NewMiniBatteryExplorer.Controls.Views.Enum_ValidationResult.Unchecked;
      this.startup_ValidateSAM1.AmbientTemperature1User = 0F;
      this.startup_ValidateSAM1.AmbientTemperature2FromDevice = 0F;
      this.startup_ValidateSAM1.AmbientTemperature2Result = NewMiniBatteryExplorer.Controls.Views.Enum_ValidationResult.Unchecked;
      this.startup_ValidateSAM1.AmbientTemperature2User = 0F;
      this.startup_ValidateSAM1.AmbTemp1Enabled = false;
      this.startup_ValidateSAM1.AmbTemp2Enabled = false;
      this.startup_ValidateSAM1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.startup_ValidateSAM1.FloatCurrentFromDevice = 0F;
      this.startup_ValidateSAM1.FloatCurrentResult = NewMiniBatteryExplorer.Controls.Views.Enum_ValidationResult.Unchecked;
      this.startup_ValidateSAM1.FloatCurrentUser = 0F;
      this.startup_ValidateSAM1.ForeColor = System.Drawing.Color.White;
      this.startup_ValidateSAM1.FrequencyIndexFromDevice = 0;
      this.startup_ValidateSAM1.FrequencyIndexUser = 0;
      this.startup_ValidateSAM1.FrequencyResult = NewMiniBatteryExplorer.Controls.Views.Enum_ValidationResult.Unchecked;
      this.startup_ValidateSAM1.IsVirtualNode = false;
      this.startup_ValidateSAM1.Location = new System.Drawing.Point(3, 3);
      this.startup_ValidateSAM1.Name = "startup_ValidateSAM1";
      this.startup_ValidateSAM1.RippleCurrentFromDevice = 0F;
      this.startup_ValidateSAM1.RippleCurrentResult = NewMiniBatteryExplorer.Controls.Views.Enum_ValidationResult.Unchecked;
      this.startup_ValidateSAM1.RippleCurrentUser = 0F;
      this.startup_ValidateSAM1.Size = new System.Drawing.Size(750, 269);
      this.startup_ValidateSAM1.StringCurrentFromDevice = 0F;
      this.startup_ValidateSAM1.StringCurrentResult = NewMiniBatteryExplorer.Controls.Views.Enum_ValidationResult.Unchecked;
      this.startup_ValidateSAM1.StringCurrentUser = 0F;
      this.startup_ValidateSAM1.TabIndex = 2;
      // 
      // tabPage5
      // 
      this.tabPage5.AutoScroll = true;
      this.tabPage5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.tabPage5.Controls.Add(this.startup_ValidateBAM1);
      this.tabPage5.Location = new System.Drawing.Point(4, 22);
      this.tabPage5.Name = "tabPage5";
      this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage5.Size = new System.Drawing.Size(747, 208);
      this.tabPage5.TabIndex = 4;
      this.tabPage5.Text = "tabPage5";
      // 
      // startup_ValidateBAM1
      // 
      this.startup_ValidateBAM1.ActualCellsMonitoredCheck = false;
      this.startup_ValidateBAM1.ActualCellsMonitoredFrom = 0;
      this.startup_ValidateBAM1.ActualCellsMonitoredTo = 0;
      this.startup_ValidateBAM1.AutoScroll = true;
      this.startup_ValidateBAM1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.startup_ValidateBAM1.DetectedCellVoltage = 0F;
      this.startup_ValidateBAM1.DetectedCellVoltageCheck = false;
      this.startup_ValidateBAM1.ForeColor = System.Drawing.Color.White;
      this.startup_ValidateBAM1.IsVirtualNode = false;
      this.startup_ValidateBAM1.LastResistanceTestResultsCheck = false;
      this.startup_ValidateBAM1.Location = new System.Drawing.Point(3, 3);
      this.startup_ValidateBAM1.Name = "startup_ValidateBAM1";
      this.startup_ValidateBAM1.SelectedCellNumTemperatureReading = 0;
      this.startup_ValidateBAM1.SelectedCellNumVoltageReading = 0;
      this.startup_ValidateBAM1.SelectedICNumVoltageReading = 0;
      this.startup_ValidateBAM1.SelectedITNumVoltageReading = 0;
      this.startup_ValidateBAM1.Size = new System.Drawing.Size(840, 372);
      this.startup_ValidateBAM1.TabIndex = 2;
      this.startup_ValidateBAM1.TotalCellCount = 0;
      this.startup_ValidateBAM1.TotalCellCountCheck = false;
      // 
      // tabPage6
      // 
      this.tabPage6.AutoScroll = true;
      this.tabPage6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.tabPage6.Controls.Add(this.picSendReport);
      this.tabPage6.Controls.Add(this.lblLastPageTitle);
      this.tabPage6.Location = new System.Drawing.Point(4, 22);
      this.tabPage6.Name = "tabPage6";
      this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage6.Size = new System.Drawing.Size(747, 208);
      this.tabPage6.TabIndex = 5;
      this.tabPage6.Text = "tabPage6";
      // 
      // picSendReport
      // 
      this.picSendReport.Location = new System.Drawing.Point(271, 152);
      this.picSendReport.Name = "picSendReport";
      this.picSendReport.Size = new System.Drawing.Size(126, 36);
      this.picSendReport.TabIndex = 20;
      this.picSendReport.TabStop = false;
      this.picSendReport.Click += new System.EventHandler(this.picSendReport_Click);
      // 
      // lblLastPageTitle
      // 
      this.lblLastPageTitle.AutoSize = true;
      this.lblLastPageTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblLastPageTitle.Location = new System.Drawing.Point(104, 89);
      this.lblLastPageTitle.Name = "lblLastPageTitle";
      this.lblLastPageTitle.Size = new System.Drawing.Size(450, 60);
      this.lblLastPageTitle.TabIndex = 11;
      this.lblLastPageTitle.Text = "Press Next to Select the Next String for Validation.\r\nPress Send Report to Send the Commissioning Report.\r\nPress Finish to Complete String Validation Wizard.";
      this.lblLastPageTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // picViewReport
      // 
      this.picViewReport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.picViewReport.Location = new System.Drawing.Point(275, -24);
      this.picViewReport.Name = "picViewReport";
      this.picViewReport.Size = new System.Drawing.Size(126, 36);
      this.picViewReport.TabIndex = 20;
      this.picViewReport.TabStop = false;
      this.picViewReport.Click += new System.EventHandler(this.picViewReport_Click);
      // 
      // startup_HWView1
      // 
      this.startup_HWView1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.startup_HWView1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.startup_HWView1.ForeColor = System.Drawing.Color.White;
      this.startup_HWView1.Location = new System.Drawing.Point(0, 0);
      this.startup_HWView1.Name = "startup_HWView1";
      this.startup_HWView1.Padding = new System.Windows.Forms.Padding(7);
      this.startup_HWView1.Size = new System.Drawing.Size(755, 140);
      this.startup_HWView1.TabIndex = 1;
      // 
      // lblWizardHelp
      // 
      this.lblWizardHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lblWizardHelp.Location = new System.Drawing.Point(15, 13);
      this.lblWizardHelp.Name = "lblWizardHelp";
      this.lblWizardHelp.Padding = new System.Windows.Forms.Padding(5);
      this.lblWizardHelp.Size = new System.Drawing.Size(232, 355);
      this.lblWizardHelp.TabIndex = 7;
      this.lblWizardHelp.Text = "<HELP TEXT>";
      // 
      // picStringValidationNotes
      // 
      this.picStringValidationNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.picStringValidationNotes.Location = new System.Drawing.Point(421, 17);
      this.picStringValidationNotes.Name = "picStringValidationNotes";
      this.picStringValidationNotes.Size = new System.Drawing.Size(100, 36);
      this.picStringValidationNotes.TabIndex = 21;
      this.picStringValidationNotes.TabStop = false;
      this.picStringValidationNotes.Visible = false;
      // 
      // picCommit
      // 
      this.picCommit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.picCommit.Location = new System.Drawing.Point(883, 17);
      this.picCommit.Name = "picCommit";
      this.picCommit.Size = new System.Drawing.Size(126, 36);
      this.picCommit.TabIndex = 18;
      this.picCommit.TabStop = false;
      this.picCommit.Click += new System.EventHandler(this.picCommit_Click);
      // 
      // Form_StartupStringValidation
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
      this.ClientSize = new System.Drawing.Size(1021, 551);
      this.Controls.Add(this.splitContainer1);
      this.Controls.Add(this.statusStrip1);
      this.ForeColor = System.Drawing.Color.White;
      this.helpProvider1.SetHelpKeyword(this, "BEH_VERIFY_HW_COMPONENTS.htm");
      this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "Form_StartupStringValidation";
      this.helpProvider1.SetShowHelp(this, true);
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Startup Wizard --String Validation";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.Load += new System.EventHandler(this.Form_StartupStringValidation_Load);
      this.Resize += new System.EventHandler(this.Form_StartupStringValidation_Resize);
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.picBack)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.picNext)).EndInit();
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel1.PerformLayout();
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      this.splitContainer2.Panel1.ResumeLayout(false);
      this.splitContainer2.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
      this.splitContainer2.ResumeLayout(false);
      this.splitContainer3.Panel1.ResumeLayout(false);
      this.splitContainer3.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
      this.splitContainer3.ResumeLayout(false);
      this.splitContainerWizardAndHWMap.Panel1.ResumeLayout(false);
      this.splitContainerWizardAndHWMap.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerWizardAndHWMap)).EndInit();
      this.splitContainerWizardAndHWMap.ResumeLayout(false);
      this.tabControl1.ResumeLayout(false);
      this.tabPage1.ResumeLayout(false);
      this.tabPage1.PerformLayout();
      this.tabPage2.ResumeLayout(false);
      this.tabPage3.ResumeLayout(false);
      this.tabPage4.ResumeLayout(false);
      this.tabPage5.ResumeLayout(false);
      this.tabPage6.ResumeLayout(false);
      this.tabPage6.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picSendReport)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.picViewReport)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.picStringValidationNotes)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.picCommit)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.PictureBox picClose;
    private System.Windows.Forms.PictureBox picLogo;
    private System.Windows.Forms.PictureBox picBack;
    private System.Windows.Forms.PictureBox picNext;
    private System.Windows.Forms.SplitContainer splitContainer3;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.Label lblWizardTitle;
    private System.Windows.Forms.SplitContainer splitContainer2;
    private System.Windows.Forms.PictureBox picCommit;
    private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
    private System.Windows.Forms.Label lblWizardHelp;
    private System.Windows.Forms.Label lblWizardSubTitle;
    private System.Windows.Forms.SplitContainer splitContainerWizardAndHWMap;
    private NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_HWView startup_HWView1;
    private System.Windows.Forms.PictureBox picStringValidationNotes;
    private NewMiniBatteryExplorer.Controls.SetupWizard_Controls.WizardPagesTabControl tabControl1;
    private System.Windows.Forms.TabPage tabPage1;
    private System.Windows.Forms.Label lblWelcomeTitle;
    private System.Windows.Forms.TabPage tabPage2;
    private NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_SelectString startup_SelectString1;
    private System.Windows.Forms.TabPage tabPage3;
    private NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_AgentInfo startup_AgentInfo1;
    private System.Windows.Forms.TabPage tabPage4;
    private NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_ValidateSAM startup_ValidateSAM1;
    private System.Windows.Forms.TabPage tabPage5;
    private NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls.Startup_ValidateBAM startup_ValidateBAM1;
    private System.Windows.Forms.TabPage tabPage6;
    private System.Windows.Forms.Label lblLastPageTitle;
    private System.Windows.Forms.HelpProvider helpProvider1;
    private System.Windows.Forms.PictureBox picSendReport;
    private System.Windows.Forms.PictureBox picViewReport;
  }
}
