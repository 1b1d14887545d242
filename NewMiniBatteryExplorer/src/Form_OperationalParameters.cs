using System;
using System.Drawing;
using System.Windows.Forms;
using CustomUIControls1;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// The operational parameters step of the system startup: a choice of the discharge alarm,
    /// float alarm and logging wizards. Each wizard runs modally; the dialog stays open until
    /// Close so several can be run in turn.
    /// </summary>
    public class Form_OperationalParameters : Form
    {
        private Label lblTitle;
        private PictureBox picDischargeAlarms;
        private PictureBox picFloatAlarms;
        private PictureBox picLogging;
        private PictureBox picClose;
        private ThemeButton m_btnDischargeAlarms;
        private ThemeButton m_btnFloatAlarms;
        private ThemeButton m_btnLogging;
        private ThemeButton m_btnClose;

        public Form_OperationalParameters()
        {
            InitializeComponent();

            this.BackColor = CustomTheme.GetCurrentThemebackgroundColor();
            this.ForeColor = CustomTheme.GetCurrentFontColor();
            m_btnDischargeAlarms = new ThemeButton(picDischargeAlarms, "Discharge Alarms");
            m_btnFloatAlarms = new ThemeButton(picFloatAlarms, "Float Alarms");
            m_btnLogging = new ThemeButton(picLogging, "Logging");
            m_btnClose = new ThemeButton(picClose, "Close");
        }

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.picDischargeAlarms = new System.Windows.Forms.PictureBox();
            this.picFloatAlarms = new System.Windows.Forms.PictureBox();
            this.picLogging = new System.Windows.Forms.PictureBox();
            this.picClose = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(12, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(270, 24);
            this.lblTitle.Text = "Operational Parameters";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picDischargeAlarms
            // 
            this.picDischargeAlarms.Location = new System.Drawing.Point(84, 50);
            this.picDischargeAlarms.Name = "picDischargeAlarms";
            this.picDischargeAlarms.Size = new System.Drawing.Size(126, 36);
            this.picDischargeAlarms.Click += new System.EventHandler(this.picDischargeAlarms_Click);
            // 
            // picFloatAlarms
            // 
            this.picFloatAlarms.Location = new System.Drawing.Point(84, 96);
            this.picFloatAlarms.Name = "picFloatAlarms";
            this.picFloatAlarms.Size = new System.Drawing.Size(126, 36);
            this.picFloatAlarms.Click += new System.EventHandler(this.picFloatAlarms_Click);
            // 
            // picLogging
            // 
            this.picLogging.Location = new System.Drawing.Point(84, 142);
            this.picLogging.Name = "picLogging";
            this.picLogging.Size = new System.Drawing.Size(126, 36);
            this.picLogging.Click += new System.EventHandler(this.picLogging_Click);
            // 
            // picClose
            // 
            this.picClose.Location = new System.Drawing.Point(84, 200);
            this.picClose.Name = "picClose";
            this.picClose.Size = new System.Drawing.Size(126, 36);
            this.picClose.Click += new System.EventHandler(this.picClose_Click);
            // 
            // Form_OperationalParameters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 250);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.picDischargeAlarms);
            this.Controls.Add(this.picFloatAlarms);
            this.Controls.Add(this.picLogging);
            this.Controls.Add(this.picClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_OperationalParameters";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Startup Wizard --Operational Parameters";
            this.ResumeLayout(false);
        }

        private void picDischargeAlarms_Click(object sender, EventArgs e)
        {
            new CParameters_DischargeAlarmsMod().ShowWizard();
        }

        private void picFloatAlarms_Click(object sender, EventArgs e)
        {
            new CFloatAlarmsMod().ShowWizard();
        }

        private void picLogging_Click(object sender, EventArgs e)
        {
            new CParameters_LoggingMod().ShowWizard();
        }

        private void picClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
