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
