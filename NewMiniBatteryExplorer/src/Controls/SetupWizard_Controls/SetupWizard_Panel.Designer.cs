namespace NewMiniBatteryExplorer.Controls.SetupWizard_Controls
{
    public partial class SetupWizard_Panel : System.Windows.Forms.UserControl
    {
        private const int NUM_WIZARD_STEPS = 9;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support. The tab pages are added in the order of
        /// WizardStepEnum, because ActiveWizardStep uses the page index as the step.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tipClose = new System.Windows.Forms.ToolTip(this.components);
            this.tipBack = new System.Windows.Forms.ToolTip(this.components);
            this.tipNext = new System.Windows.Forms.ToolTip(this.components);
            this.tipCommit = new System.Windows.Forms.ToolTip(this.components);
            this.tipReadInstructions = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelTop = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSubTitle = new System.Windows.Forms.Label();
            this.pnlLogo = new System.Windows.Forms.Panel();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new WizardPagesTabControl();
            this.tabInstructions = new System.Windows.Forms.TabPage();
            this.picReadInstructions = new System.Windows.Forms.PictureBox();
            this.tabCustomer = new System.Windows.Forms.TabPage();
            this.setup_CustomerView1 = new NewMiniBatteryExplorer.Controls.Setup_ConfigWizard_Controls.Setup_CustomerView();
            this.tabLocation = new System.Windows.Forms.TabPage();
            this.setup_LocationView1 = new NewMiniBatteryExplorer.Controls.Setup_ConfigWizard_Controls.Setup_LocationView();
            this.tabBatterySelection = new System.Windows.Forms.TabPage();
            this.lblChooseBattery = new System.Windows.Forms.Label();
            this.cboBatterySelection = new System.Windows.Forms.ComboBox();
            this.picCreateNewBattery = new System.Windows.Forms.PictureBox();
            this.tabBattery = new System.Windows.Forms.TabPage();
            this.setup_BatteryView1 = new Setup_BatteryView();
            this.tabStringNames = new System.Windows.Forms.TabPage();
            this.setup_StringNames1 = new Setup_StringNames();
            this.tabStringsSetup = new System.Windows.Forms.TabPage();
            this.setup_StringView1 = new Setup_StringView();
            this.tabOptionalParameters = new System.Windows.Forms.TabPage();
            this.setup_OptionalParameters1 = new Setup_OptionalParameters();
            this.tabMoreQuestion = new System.Windows.Forms.TabPage();
            this.lblMoreBatteriesQuestion = new System.Windows.Forms.Label();
            this.picAddAnotherBattery = new System.Windows.Forms.PictureBox();
            this.picFinish = new System.Windows.Forms.PictureBox();
            this.rtfHelp = new System.Windows.Forms.RichTextBox();
            this.tableLayoutPanelBottom = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelButtons = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.picCommit = new System.Windows.Forms.PictureBox();
            this.picNext = new System.Windows.Forms.PictureBox();
            this.picBack = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.picClose = new System.Windows.Forms.PictureBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanelTop.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.pnlLogo.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabInstructions.SuspendLayout();
            this.tabCustomer.SuspendLayout();
            this.tabLocation.SuspendLayout();
            this.tabBatterySelection.SuspendLayout();
            this.tabBattery.SuspendLayout();
            this.tabStringNames.SuspendLayout();
            this.tabStringsSetup.SuspendLayout();
            this.tabOptionalParameters.SuspendLayout();
            this.tabMoreQuestion.SuspendLayout();
            this.tableLayoutPanelBottom.SuspendLayout();
            this.tableLayoutPanelButtons.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1: title, pages and help, buttons
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanelTop, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanelBottom, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(822, 579);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanelTop
            // 
            this.tableLayoutPanelTop.ColumnCount = 2;
            this.tableLayoutPanelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanelTop.Controls.Add(this.tableLayoutPanel6, 0, 0);
            this.tableLayoutPanelTop.Controls.Add(this.pnlLogo, 1, 0);
            this.tableLayoutPanelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelTop.Name = "tableLayoutPanelTop";
            this.tableLayoutPanelTop.RowCount = 1;
            this.tableLayoutPanelTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelTop.TabIndex = 0;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 1;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Controls.Add(this.lblTitle, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.lblSubTitle, 0, 1);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel6.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Welcome";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblSubTitle
            // 
            this.lblSubTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSubTitle.Font = new System.Drawing.Font("Arial", 9F);
            this.lblSubTitle.ForeColor = System.Drawing.Color.White;
            this.lblSubTitle.Name = "lblSubTitle";
            this.lblSubTitle.Text = "System Setup";
            // 
            // pnlLogo
            // 
            this.pnlLogo.Controls.Add(this.picLogo);
            this.pnlLogo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLogo.Name = "pnlLogo";
            // 
            // picLogo
            // 
            this.picLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picLogo.Location = new System.Drawing.Point(0, 0);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(194, 58);
            this.picLogo.TabStop = false;
            // 
            // splitContainer1: the wizard pages beside the help text
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
            this.splitContainer1.Panel2.Controls.Add(this.rtfHelp);
            this.splitContainer1.Size = new System.Drawing.Size(816, 461);
            this.splitContainer1.SplitterDistance = 560;
            this.splitContainer1.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabInstructions);
            this.tabControl1.Controls.Add(this.tabCustomer);
            this.tabControl1.Controls.Add(this.tabLocation);
            this.tabControl1.Controls.Add(this.tabBatterySelection);
            this.tabControl1.Controls.Add(this.tabBattery);
            this.tabControl1.Controls.Add(this.tabStringNames);
            this.tabControl1.Controls.Add(this.tabStringsSetup);
            this.tabControl1.Controls.Add(this.tabOptionalParameters);
            this.tabControl1.Controls.Add(this.tabMoreQuestion);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.TabIndex = 0;
            // 
            // tabInstructions
            // 
            this.tabInstructions.Controls.Add(this.picReadInstructions);
            this.tabInstructions.Name = "tabInstructions";
            this.tabInstructions.Text = "Instructions";
            // 
            // picReadInstructions
            // 
            this.picReadInstructions.Name = "picReadInstructions";
            this.picReadInstructions.Size = new System.Drawing.Size(160, 40);
            this.picReadInstructions.TabStop = false;
            // 
            // tabCustomer
            // 
            this.tabCustomer.Controls.Add(this.setup_CustomerView1);
            this.tabCustomer.Name = "tabCustomer";
            this.tabCustomer.Text = "Customer";
            this.setup_CustomerView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setup_CustomerView1.Name = "setup_CustomerView1";
            // 
            // tabLocation
            // 
            this.tabLocation.Controls.Add(this.setup_LocationView1);
            this.tabLocation.Name = "tabLocation";
            this.tabLocation.Text = "Location";
            this.setup_LocationView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setup_LocationView1.Name = "setup_LocationView1";
            // 
            // tabBatterySelection
            // 
            this.tabBatterySelection.Controls.Add(this.lblChooseBattery);
            this.tabBatterySelection.Controls.Add(this.cboBatterySelection);
            this.tabBatterySelection.Controls.Add(this.picCreateNewBattery);
            this.tabBatterySelection.Name = "tabBatterySelection";
            this.tabBatterySelection.Text = "Battery Selection";
            this.lblChooseBattery.AutoSize = true;
            this.lblChooseBattery.ForeColor = System.Drawing.Color.White;
            this.lblChooseBattery.Name = "lblChooseBattery";
            this.lblChooseBattery.Text = "Choose a battery to edit, or create a new one:";
            this.cboBatterySelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBatterySelection.Name = "cboBatterySelection";
            this.cboBatterySelection.Size = new System.Drawing.Size(240, 21);
            this.cboBatterySelection.TabIndex = 0;
            this.picCreateNewBattery.Name = "picCreateNewBattery";
            this.picCreateNewBattery.Size = new System.Drawing.Size(160, 40);
            this.picCreateNewBattery.TabStop = false;
            // 
            // tabBattery
            // 
            this.tabBattery.Controls.Add(this.setup_BatteryView1);
            this.tabBattery.Name = "tabBattery";
            this.tabBattery.Text = "Battery";
            this.setup_BatteryView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setup_BatteryView1.Name = "setup_BatteryView1";
            // 
            // tabStringNames
            // 
            this.tabStringNames.Controls.Add(this.setup_StringNames1);
            this.tabStringNames.Name = "tabStringNames";
            this.tabStringNames.Text = "String Names";
            this.setup_StringNames1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setup_StringNames1.Name = "setup_StringNames1";
            // 
            // tabStringsSetup
            // 
            this.tabStringsSetup.Controls.Add(this.setup_StringView1);
            this.tabStringsSetup.Name = "tabStringsSetup";
            this.tabStringsSetup.Text = "Strings Setup";
            this.setup_StringView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setup_StringView1.Name = "setup_StringView1";
            // 
            // tabOptionalParameters
            // 
            this.tabOptionalParameters.Controls.Add(this.setup_OptionalParameters1);
            this.tabOptionalParameters.Name = "tabOptionalParameters";
            this.tabOptionalParameters.Text = "Optional Parameters";
            this.setup_OptionalParameters1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setup_OptionalParameters1.Name = "setup_OptionalParameters1";
            // 
            // tabMoreQuestion
            // 
            this.tabMoreQuestion.Controls.Add(this.lblMoreBatteriesQuestion);
            this.tabMoreQuestion.Controls.Add(this.picAddAnotherBattery);
            this.tabMoreQuestion.Controls.Add(this.picFinish);
            this.tabMoreQuestion.Name = "tabMoreQuestion";
            this.tabMoreQuestion.Text = "Continue";
            this.lblMoreBatteriesQuestion.AutoSize = true;
            this.lblMoreBatteriesQuestion.ForeColor = System.Drawing.Color.White;
            this.lblMoreBatteriesQuestion.Name = "lblMoreBatteriesQuestion";
            this.lblMoreBatteriesQuestion.Text = "Do you want to set up another battery?";
            this.picAddAnotherBattery.Name = "picAddAnotherBattery";
            this.picAddAnotherBattery.Size = new System.Drawing.Size(160, 40);
            this.picAddAnotherBattery.TabStop = false;
            this.picFinish.Name = "picFinish";
            this.picFinish.Size = new System.Drawing.Size(160, 40);
            this.picFinish.TabStop = false;
            // 
            // rtfHelp
            // 
            this.rtfHelp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtfHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtfHelp.Name = "rtfHelp";
            this.rtfHelp.ReadOnly = true;
            this.rtfHelp.TabStop = false;
            // 
            // tableLayoutPanelBottom
            // 
            this.tableLayoutPanelBottom.ColumnCount = 1;
            this.tableLayoutPanelBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelBottom.Controls.Add(this.tableLayoutPanelButtons, 0, 0);
            this.tableLayoutPanelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelBottom.Name = "tableLayoutPanelBottom";
            this.tableLayoutPanelBottom.RowCount = 1;
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelBottom.TabIndex = 2;
            // 
            // tableLayoutPanelButtons: Close on the left; Apply, Next and Back from the right
            // 
            this.tableLayoutPanelButtons.ColumnCount = 2;
            this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tableLayoutPanelButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelButtons.Controls.Add(this.flowLayoutPanel2, 0, 0);
            this.tableLayoutPanelButtons.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.tableLayoutPanelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
            this.tableLayoutPanelButtons.RowCount = 1;
            this.tableLayoutPanelButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.flowLayoutPanel1.Controls.Add(this.picCommit);
            this.flowLayoutPanel1.Controls.Add(this.picNext);
            this.flowLayoutPanel1.Controls.Add(this.picBack);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel2.Controls.Add(this.picClose);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.picCommit.Name = "picCommit";
            this.picCommit.Size = new System.Drawing.Size(110, 32);
            this.picCommit.TabStop = false;
            this.picNext.Name = "picNext";
            this.picNext.Size = new System.Drawing.Size(110, 32);
            this.picNext.TabStop = false;
            this.picBack.Name = "picBack";
            this.picBack.Size = new System.Drawing.Size(110, 32);
            this.picBack.TabStop = false;
            this.picClose.Name = "picClose";
            this.picClose.Size = new System.Drawing.Size(110, 32);
            this.picClose.TabStop = false;
            // 
            // statusStrip1: SetStatusMessage writes into its first item
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 1;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Text = "Ready";
            // 
            // SetupWizard_Panel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "SetupWizard_Panel";
            this.Size = new System.Drawing.Size(822, 601);
            this.Load += new System.EventHandler(this.SetupWizard_Panel_Load);
            this.Resize += new System.EventHandler(this.SetupWizard_Panel_Resize);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanelTop.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.pnlLogo.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabInstructions.ResumeLayout(false);
            this.tabCustomer.ResumeLayout(false);
            this.tabLocation.ResumeLayout(false);
            this.tabBatterySelection.ResumeLayout(false);
            this.tabBatterySelection.PerformLayout();
            this.tabBattery.ResumeLayout(false);
            this.tabStringNames.ResumeLayout(false);
            this.tabStringsSetup.ResumeLayout(false);
            this.tabOptionalParameters.ResumeLayout(false);
            this.tabMoreQuestion.ResumeLayout(false);
            this.tabMoreQuestion.PerformLayout();
            this.tableLayoutPanelBottom.ResumeLayout(false);
            this.tableLayoutPanelButtons.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolTip tipClose;
        private System.Windows.Forms.ToolTip tipBack;
        private System.Windows.Forms.ToolTip tipNext;
        private System.Windows.Forms.ToolTip tipCommit;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelTop;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pnlLogo;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelBottom;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelButtons;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.PictureBox picCommit;
        private System.Windows.Forms.PictureBox picNext;
        private System.Windows.Forms.PictureBox picBack;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.PictureBox picClose;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private WizardPagesTabControl tabControl1;
        private System.Windows.Forms.TabPage tabInstructions;
        private System.Windows.Forms.PictureBox picReadInstructions;
        private System.Windows.Forms.TabPage tabCustomer;
        private NewMiniBatteryExplorer.Controls.Setup_ConfigWizard_Controls.Setup_CustomerView setup_CustomerView1;
        private System.Windows.Forms.TabPage tabLocation;
        private NewMiniBatteryExplorer.Controls.Setup_ConfigWizard_Controls.Setup_LocationView setup_LocationView1;
        private System.Windows.Forms.TabPage tabBatterySelection;
        private System.Windows.Forms.PictureBox picCreateNewBattery;
        private System.Windows.Forms.Label lblChooseBattery;
        private System.Windows.Forms.ComboBox cboBatterySelection;
        private System.Windows.Forms.TabPage tabBattery;
        private Setup_BatteryView setup_BatteryView1;
        private System.Windows.Forms.TabPage tabStringNames;
        private Setup_StringNames setup_StringNames1;
        private System.Windows.Forms.TabPage tabStringsSetup;
        private Setup_StringView setup_StringView1;
        private System.Windows.Forms.TabPage tabOptionalParameters;
        private System.Windows.Forms.TabPage tabMoreQuestion;
        private System.Windows.Forms.PictureBox picFinish;
        private System.Windows.Forms.PictureBox picAddAnotherBattery;
        private System.Windows.Forms.Label lblMoreBatteriesQuestion;
        private System.Windows.Forms.RichTextBox rtfHelp;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private Setup_OptionalParameters setup_OptionalParameters1;
        private System.Windows.Forms.Label lblSubTitle;
        private System.Windows.Forms.ToolTip tipReadInstructions;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private BLayer.VOW.IVOWMgr m_vowMgr;
        private CustomUIControls1.ThemeButton btnClose;
        private CustomUIControls1.ThemeButton btnBack;
        private CustomUIControls1.ThemeButton btnNext;
        private CustomUIControls1.ThemeButton btnCommit;
        private CustomUIControls1.ThemeButton btnReadInstructions;
        private CustomUIControls1.ThemeButton btnCreateNewBattery;
        private CustomUIControls1.ThemeButton btnAddAnotherBattery;
        private CustomUIControls1.ThemeButton btnFinish;
        private NewMiniBatteryExplorer.Controls.Views.ICustomerView m_customerView;
        private NewMiniBatteryExplorer.Controls.Views.ILocationView m_locationView;
        private NewMiniBatteryExplorer.Controls.Views.IBatteryView m_batteryView;
        private NewMiniBatteryExplorer.Controls.Views.IStringNamesView m_stringNamesView;
        private NewMiniBatteryExplorer.Controls.Views.IStringView m_stringView;
        private NewMiniBatteryExplorer.Controls.Views.IOptionalParametersView m_optionalParametersView;
        private SetupWizard_Panel.EditModeEnum m_editMode;
        private BLayer.VOW.Entities.BatteryBO m_currentBattery;
        private BLayer.VOW.Entities.StringBO m_currentBatteryString;
        private SetupWizard_Panel.Enum_SaveMode m_saveMode;
        private SetupWizard_Panel.Enum_ActionMode m_actionMode;
        private string mstr_configFileName;
    }
}
