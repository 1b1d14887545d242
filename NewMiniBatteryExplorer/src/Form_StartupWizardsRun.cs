/*
 * Shows a borderless startup dialog that offers four setup wizards and reports which one the user
 * picked. The constructor builds the controls, gives the three gated wizard buttons the image
 * variant made with false, and puts error icons beside them. Initialize then takes the startup
 * progress flags. It enables each gated button and its labels only when that step's prerequisite
 * flag is set, and it swaps in OK icons for completed steps. It must run after the constructor,
 * because it overwrites images the constructor set. Each wizard button and the exit icon store a
 * selection and close the form, and the caller reads it back through UserSelection.
 */
namespace NewMiniBatteryExplorer
{
    using System;
    using System.Windows.Forms;
    using NewMiniBatteryExplorer.Properties;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using CustomUIControls1;
    using WinGDI32;
    using SystemControllerLibrary;
    using NewMiniBatteryExplorer.BusinessLayer;

    /// <summary>
    /// Borderless startup dialog that lists the setup wizards. The caller shows it, then reads
    /// UserSelection once it closes to learn which wizard to run.
    /// </summary>
    public class Form_StartupWizardsRun : Form
    {
        private System.Windows.Forms.Panel panel1;
        private Label lblTitle;
        /// <summary>
        /// lbl_N_1 is the bold title and lbl_N_2 the description for gated step N, and Initialize
        /// enables or disables each pair together.
        /// </summary>
        private Label lbl_3_1;
        private Label lbl_3_2;
        private Label lbl_2_1;
        private Label lbl_2_2;
        private Label lbl_1_1;
        private Label lblSubTitle;
        private Button cmdStringValidation;
        private Button cmdHardwareConfiguration;
        private Label lbl_1_2;
        private Button cmdInstallationValidation;
        private PictureBox picLogo;

        /// <summary>
        /// Status icons sit to the left of each wizard button. The first three hold an error or OK
        /// image that depends on the flags, and the fourth always shows the in-process image.
        /// </summary>
        private PictureBox picInstallValidationCheck;
        private PictureBox picStringValidationCheck;
        private PictureBox picHardwareConfigCheck;
        private PictureBox picOperationalParameters;

        /// <summary>
        /// These are the title and description for the operational parameters row, and Initialize
        /// never touches them.
        /// </summary>
        private Label label1;
        private Label label2;
        private Button cmdOperationalParameters;
        private HelpProvider helpProvider1;
        /// <summary>
        /// These are numbered step badges from the startup sprite, placed just left of the three
        /// gated wizard titles.
        /// </summary>
        private PictureBox picStep3;
        private PictureBox picStep2;
        private PictureBox picStep1;
        private PictureBox ExitIconPictureBox;

        private PictureBox helpIconPictureBox;

        /// <summary>
        /// The order runs from enNone through the four wizards to enCloseDialog, and each value
        /// matches one button or the exit icon.
        /// </summary>
        public enum Enum_UserSelection
        {
            /// <summary>
            /// enNone is zero, so a freshly constructed form reports no choice until a button or
            /// the exit icon is clicked.
            /// </summary>
            enNone = 0,
            enInstallValidation,
            enHardwareConfiguration,
            enStringValidation,
            enOperationalParameters,
            enCloseDialog,
        }

        /// <summary>
        /// This backing field for UserSelection is written only by the constructor and the five
        /// click handlers.
        /// </summary>
        private Enum_UserSelection m_selectedOption;

        /// <summary>
        /// When disposing is true, the components container is released first, then the base form
        /// disposes its own resources and child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, sizes panel1 to fill the 544 by 614 client area and adds all
        /// other controls to it. It wires the click, mouse-down and help settings, and pairs each
        /// SuspendLayout and BeginInit with a ResumeLayout and EndInit at the end. With both
        /// BackColor and TransparencyKey black, the form's black background is drawn see-through,
        /// so only the panel's stretched background image shows.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_StartupWizardsRun));
            this.panel1 = new System.Windows.Forms.Panel();
            this.ExitIconPictureBox = new System.Windows.Forms.PictureBox();
            this.picStep3 = new System.Windows.Forms.PictureBox();
            this.picStep2 = new System.Windows.Forms.PictureBox();
            this.picStep1 = new System.Windows.Forms.PictureBox();
            this.picOperationalParameters = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmdOperationalParameters = new System.Windows.Forms.Button();
            this.picStringValidationCheck = new System.Windows.Forms.PictureBox();
            this.picHardwareConfigCheck = new System.Windows.Forms.PictureBox();
            this.picInstallValidationCheck = new System.Windows.Forms.PictureBox();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.lbl_3_1 = new System.Windows.Forms.Label();
            this.lbl_3_2 = new System.Windows.Forms.Label();
            this.lbl_2_1 = new System.Windows.Forms.Label();
            this.lbl_2_2 = new System.Windows.Forms.Label();
            this.lbl_1_1 = new System.Windows.Forms.Label();
            this.lblSubTitle = new System.Windows.Forms.Label();
            this.cmdStringValidation = new System.Windows.Forms.Button();
            this.cmdHardwareConfiguration = new System.Windows.Forms.Button();
            this.lbl_1_2 = new System.Windows.Forms.Label();
            this.cmdInstallationValidation = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.helpIconPictureBox = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ExitIconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStep3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStep2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStep1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOperationalParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStringValidationCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHardwareConfigCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInstallValidationCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.helpIconPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = NewMiniBatteryExplorer.Properties.Resources.gel_box_high_res;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.helpIconPictureBox);
            this.panel1.Controls.Add(this.ExitIconPictureBox);
            this.panel1.Controls.Add(this.picStep3);
            this.panel1.Controls.Add(this.picStep2);
            this.panel1.Controls.Add(this.picStep1);
            this.panel1.Controls.Add(this.picOperationalParameters);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.cmdOperationalParameters);
            this.panel1.Controls.Add(this.picStringValidationCheck);
            this.panel1.Controls.Add(this.picHardwareConfigCheck);
            this.panel1.Controls.Add(this.picInstallValidationCheck);
            this.panel1.Controls.Add(this.picLogo);
            this.panel1.Controls.Add(this.lbl_3_1);
            this.panel1.Controls.Add(this.lbl_3_2);
            this.panel1.Controls.Add(this.lbl_2_1);
            this.panel1.Controls.Add(this.lbl_2_2);
            this.panel1.Controls.Add(this.lbl_1_1);
            this.panel1.Controls.Add(this.lblSubTitle);
            this.panel1.Controls.Add(this.cmdStringValidation);
            this.panel1.Controls.Add(this.cmdHardwareConfiguration);
            this.panel1.Controls.Add(this.lbl_1_2);
            this.panel1.Controls.Add(this.cmdInstallationValidation);
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpProvider1.SetHelpKeyword(this.panel1, "BEH_USING_SYS_STARTUP_WIZ.htm");
            this.helpProvider1.SetHelpNavigator(this.panel1, System.Windows.Forms.HelpNavigator.Topic);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.helpProvider1.SetShowHelp(this.panel1, true);
            this.panel1.Size = new System.Drawing.Size(544, 614);
            this.panel1.TabIndex = 0;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // ExitIconPictureBox
            // 
            this.ExitIconPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.ExitIconPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("ExitIconPictureBox.Image")));
            this.ExitIconPictureBox.InitialImage = NewMiniBatteryExplorer.Properties.Resources.grayback5;
            this.ExitIconPictureBox.Location = new System.Drawing.Point(503, 29);
            this.ExitIconPictureBox.Name = "ExitIconPictureBox";
            this.ExitIconPictureBox.Size = new System.Drawing.Size(16, 16);
            this.ExitIconPictureBox.TabIndex = 76;
            this.ExitIconPictureBox.TabStop = false;
            this.ExitIconPictureBox.Click += new System.EventHandler(this.ExitIconPictureBox_Click);
            // 
            // picStep3
            // 
            this.picStep3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picStep3.Location = new System.Drawing.Point(188, 349);
            this.picStep3.Name = "picStep3";
            this.picStep3.Size = new System.Drawing.Size(22, 22);
            this.picStep3.TabIndex = 75;
            this.picStep3.TabStop = false;
            // 
            // picStep2
            // 
            this.picStep2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picStep2.Location = new System.Drawing.Point(188, 238);
            this.picStep2.Name = "picStep2";
            this.picStep2.Size = new System.Drawing.Size(22, 22);
            this.picStep2.TabIndex = 74;
            this.picStep2.TabStop = false;
            // 
            // picStep1
            // 
            this.picStep1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picStep1.Location = new System.Drawing.Point(188, 130);
            this.picStep1.Name = "picStep1";
            this.picStep1.Size = new System.Drawing.Size(22, 22);
            this.picStep1.TabIndex = 73;
            this.picStep1.TabStop = false;
            // 
            // picOperationalParameters
            // 
            this.picOperationalParameters.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picOperationalParameters.Location = new System.Drawing.Point(41, 488);
            this.picOperationalParameters.Name = "picOperationalParameters";
            this.picOperationalParameters.Size = new System.Drawing.Size(32, 30);
            this.picOperationalParameters.TabIndex = 72;
            this.picOperationalParameters.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.AliceBlue;
            this.label1.Location = new System.Drawing.Point(185, 459);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(199, 20);
            this.label1.TabIndex = 71;
            this.label1.Text = "Operational Parameters";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.AliceBlue;
            this.label2.Location = new System.Drawing.Point(185, 495);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(296, 37);
            this.label2.TabIndex = 70;
            this.label2.Text = "Setup user programmable settings for battery monitor operation.";
            // 
            // cmdOperationalParameters
            // 
            this.cmdOperationalParameters.BackColor = System.Drawing.Color.Transparent;
            this.cmdOperationalParameters.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdOperationalParameters.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.cmdOperationalParameters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdOperationalParameters.Location = new System.Drawing.Point(88, 459);
            this.cmdOperationalParameters.Name = "cmdOperationalParameters";
            this.cmdOperationalParameters.Size = new System.Drawing.Size(84, 84);
            this.cmdOperationalParameters.TabIndex = 69;
            this.cmdOperationalParameters.UseVisualStyleBackColor = false;
            this.cmdOperationalParameters.Click += new System.EventHandler(this.cmdOperationalParameters_Click);
            // 
            // picStringValidationCheck
            // 
            this.picStringValidationCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picStringValidationCheck.Location = new System.Drawing.Point(41, 378);
            this.picStringValidationCheck.Name = "picStringValidationCheck";
            this.picStringValidationCheck.Size = new System.Drawing.Size(32, 30);
            this.picStringValidationCheck.TabIndex = 68;
            this.picStringValidationCheck.TabStop = false;
            // 
            // picHardwareConfigCheck
            // 
            this.picHardwareConfigCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picHardwareConfigCheck.Location = new System.Drawing.Point(41, 266);
            this.picHardwareConfigCheck.Name = "picHardwareConfigCheck";
            this.picHardwareConfigCheck.Size = new System.Drawing.Size(32, 30);
            this.picHardwareConfigCheck.TabIndex = 67;
            this.picHardwareConfigCheck.TabStop = false;
            // 
            // picInstallValidationCheck
            // 
            this.picInstallValidationCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picInstallValidationCheck.Location = new System.Drawing.Point(41, 161);
            this.picInstallValidationCheck.Name = "picInstallValidationCheck";
            this.picInstallValidationCheck.Size = new System.Drawing.Size(32, 30);
            this.picInstallValidationCheck.TabIndex = 66;
            this.picInstallValidationCheck.TabStop = false;
            // 
            // picLogo
            // 
            this.picLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.picLogo.BackColor = System.Drawing.Color.Transparent;
            this.picLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picLogo.Location = new System.Drawing.Point(372, 533);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(146, 51);
            this.picLogo.TabIndex = 65;
            this.picLogo.TabStop = false;
            // 
            // lbl_3_1
            // 
            this.lbl_3_1.AutoSize = true;
            this.lbl_3_1.BackColor = System.Drawing.Color.Transparent;
            this.lbl_3_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.lbl_3_1.ForeColor = System.Drawing.Color.AliceBlue;
            this.lbl_3_1.Location = new System.Drawing.Point(215, 349);
            this.lbl_3_1.Name = "lbl_3_1";
            this.lbl_3_1.Size = new System.Drawing.Size(171, 20);
            this.lbl_3_1.TabIndex = 42;
            this.lbl_3_1.Text = "Hardware Validation";
            // 
            // lbl_3_2
            // 
            this.lbl_3_2.BackColor = System.Drawing.Color.Transparent;
            this.lbl_3_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.lbl_3_2.ForeColor = System.Drawing.Color.AliceBlue;
            this.lbl_3_2.Location = new System.Drawing.Point(185, 385);
            this.lbl_3_2.Name = "lbl_3_2";
            this.lbl_3_2.Size = new System.Drawing.Size(296, 37);
            this.lbl_3_2.TabIndex = 41;
            this.lbl_3_2.Text = "Verify all hardware components of the battery monitoring system.";
            // 
            // lbl_2_1
            // 
            this.lbl_2_1.AutoSize = true;
            this.lbl_2_1.BackColor = System.Drawing.Color.Transparent;
            this.lbl_2_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.lbl_2_1.ForeColor = System.Drawing.Color.AliceBlue;
            this.lbl_2_1.Location = new System.Drawing.Point(215, 238);
            this.lbl_2_1.Name = "lbl_2_1";
            this.lbl_2_1.Size = new System.Drawing.Size(199, 20);
            this.lbl_2_1.TabIndex = 40;
            this.lbl_2_1.Text = "Hardware Configuration";
            // 
            // lbl_2_2
            // 
            this.lbl_2_2.BackColor = System.Drawing.Color.Transparent;
            this.lbl_2_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.lbl_2_2.ForeColor = System.Drawing.Color.AliceBlue;
            this.lbl_2_2.Location = new System.Drawing.Point(185, 274);
            this.lbl_2_2.Name = "lbl_2_2";
            this.lbl_2_2.Size = new System.Drawing.Size(296, 37);
            this.lbl_2_2.TabIndex = 39;
            this.lbl_2_2.Text = "Setup and define the battery monitor hardware configuration.";
            // 
            // lbl_1_1
            // 
            this.lbl_1_1.AutoSize = true;
            this.lbl_1_1.BackColor = System.Drawing.Color.Transparent;
            this.lbl_1_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.lbl_1_1.ForeColor = System.Drawing.Color.AliceBlue;
            this.lbl_1_1.Location = new System.Drawing.Point(215, 130);
            this.lbl_1_1.Name = "lbl_1_1";
            this.lbl_1_1.Size = new System.Drawing.Size(183, 20);
            this.lbl_1_1.TabIndex = 38;
            this.lbl_1_1.Text = "Installation Validation";
            // 
            // lblSubTitle
            // 
            this.lblSubTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblSubTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.lblSubTitle.ForeColor = System.Drawing.Color.AliceBlue;
            this.lblSubTitle.Location = new System.Drawing.Point(84, 86);
            this.lblSubTitle.Name = "lblSubTitle";
            this.lblSubTitle.Size = new System.Drawing.Size(367, 30);
            this.lblSubTitle.TabIndex = 37;
            this.lblSubTitle.Text = "Select Desired Startup Wizard Below:";
            // 
            // cmdStringValidation
            // 
            this.cmdStringValidation.BackColor = System.Drawing.Color.Transparent;
            this.cmdStringValidation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdStringValidation.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.cmdStringValidation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdStringValidation.Location = new System.Drawing.Point(88, 349);
            this.cmdStringValidation.Name = "cmdStringValidation";
            this.cmdStringValidation.Size = new System.Drawing.Size(84, 84);
            this.cmdStringValidation.TabIndex = 36;
            this.cmdStringValidation.UseVisualStyleBackColor = false;
            this.cmdStringValidation.Click += new System.EventHandler(this.cmdStringValidation_Click);
            // 
            // cmdHardwareConfiguration
            // 
            this.cmdHardwareConfiguration.BackColor = System.Drawing.Color.Transparent;
            this.cmdHardwareConfiguration.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdHardwareConfiguration.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.cmdHardwareConfiguration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdHardwareConfiguration.Location = new System.Drawing.Point(88, 238);
            this.cmdHardwareConfiguration.Name = "cmdHardwareConfiguration";
            this.cmdHardwareConfiguration.Size = new System.Drawing.Size(84, 84);
            this.cmdHardwareConfiguration.TabIndex = 35;
            this.cmdHardwareConfiguration.UseVisualStyleBackColor = false;
            this.cmdHardwareConfiguration.Click += new System.EventHandler(this.cmdHardwareConfiguration_Click);
            // 
            // lbl_1_2
            // 
            this.lbl_1_2.BackColor = System.Drawing.Color.Transparent;
            this.lbl_1_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.lbl_1_2.ForeColor = System.Drawing.Color.AliceBlue;
            this.lbl_1_2.Location = new System.Drawing.Point(185, 166);
            this.lbl_1_2.Name = "lbl_1_2";
            this.lbl_1_2.Size = new System.Drawing.Size(296, 37);
            this.lbl_1_2.TabIndex = 34;
            this.lbl_1_2.Text = "Verify the installation steps of the battery monitoring system.";
            // 
            // cmdInstallationValidation
            // 
            this.cmdInstallationValidation.BackColor = System.Drawing.Color.Transparent;
            this.cmdInstallationValidation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdInstallationValidation.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.cmdInstallationValidation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdInstallationValidation.Location = new System.Drawing.Point(88, 130);
            this.cmdInstallationValidation.Name = "cmdInstallationValidation";
            this.cmdInstallationValidation.Size = new System.Drawing.Size(84, 84);
            this.cmdInstallationValidation.TabIndex = 33;
            this.cmdInstallationValidation.UseVisualStyleBackColor = false;
            this.cmdInstallationValidation.Click += new System.EventHandler(this.cmdInstallationValidation_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.AliceBlue;
            this.lblTitle.Location = new System.Drawing.Point(42, 29);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(455, 36);
            this.lblTitle.TabIndex = 21;
            this.lblTitle.Text = "System Startup";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelWelcome_MouseDown);
            // 
            // helpIconPictureBox
            // 
            this.helpIconPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.helpIconPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("helpIconPictureBox.Image")));
            this.helpIconPictureBox.InitialImage = NewMiniBatteryExplorer.Properties.Resources.grayback5;
            this.helpIconPictureBox.Location = new System.Drawing.Point(481, 29);
            this.helpIconPictureBox.Name = "helpIconPictureBox";
            this.helpIconPictureBox.Size = new System.Drawing.Size(16, 16);
            this.helpIconPictureBox.TabIndex = 77;
            this.helpIconPictureBox.TabStop = false;
            this.helpIconPictureBox.Click += new System.EventHandler(this.helpIconPictureBox_Click);
            // 
            // Form_StartupWizardsRun
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(544, 614);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form_StartupWizardsRun";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TransparencyKey = System.Drawing.Color.Black;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ExitIconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStep3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStep2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStep1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOperationalParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStringValidationCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHardwareConfigCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInstallValidationCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.helpIconPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The Dispose override checks this container for null before disposing it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public Form_StartupWizardsRun()
        {
            // This must come first, because every following line sets properties on controls it
            // creates.
            InitializeComponent();

            // These false-variant images stay only for steps that Initialize leaves locked.
            // Initialize replaces them with the true variant for steps it unlocks.
            this.cmdInstallationValidation.BackgroundImage  = CustomTheme.GetHWStartup_InstallValidation_Image(false);
            this.cmdHardwareConfiguration.BackgroundImage = CustomTheme.GetHWStartup_HardwareConfig_Image(false);
            this.cmdStringValidation.BackgroundImage = CustomTheme.GetHWStartup_StringValidation_Image(false);
            // Operational parameters is never gated. Its button is never disabled, and it always
            // gets the enabled image and the in-process icon.
            this.cmdOperationalParameters.BackgroundImage = CustomTheme.GetHWStartup_OperationalParameters_Image(true);

            // This repeats the designer anchor, so the logo keeps its distance from the
            // bottom-right corner if the panel is resized.
            this.picLogo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;

            // These start as error icons. Initialize swaps in OK icons for steps whose complete
            // flag is set.
            this.picInstallValidationCheck.BackgroundImage = CustomTheme.GetERRORImage();
            this.picHardwareConfigCheck.BackgroundImage = CustomTheme.GetERRORImage();
            this.picStringValidationCheck.BackgroundImage = CustomTheme.GetERRORImage();
            this.picOperationalParameters.BackgroundImage = CustomTheme.GetInProcessImage();

            // Each badge takes a different frame of the startup sprite, in order one to three,
            // matching the three gated rows from top to bottom.
            this.picStep1.BackgroundImage = CustomTheme.GetHardwareNode_DefaultSpriteImage(CustomTheme.EnumStartupStateSprite.Startup1);
            this.picStep2.BackgroundImage = CustomTheme.GetHardwareNode_DefaultSpriteImage(CustomTheme.EnumStartupStateSprite.Startup2);
            this.picStep3.BackgroundImage = CustomTheme.GetHardwareNode_DefaultSpriteImage(CustomTheme.EnumStartupStateSprite.Startup3);

            // enNone means nothing has been chosen yet. The form has no control box, so on the
            // shown paths the dialog closes only through a button or the exit icon, and each of
            // those sets a value first.
            m_selectedOption = Enum_UserSelection.enNone;

            // Pressing F1 on the panel opens this help file at the wizard topic set in
            // InitializeComponent.
            string pathName = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
            // F1 help applies to panel1 because InitializeComponent called SetShowHelp with true
            // on it, along with the topic keyword.
            this.helpProvider1.HelpNamespace = pathName;
        }

        /// <summary>
        /// This is read-only. Only the click handlers change it, and it keeps its last value after
        /// the form closes.
        /// </summary>
        public Enum_UserSelection UserSelection
        {
            // This returns enNone if read before any click, or if the form closed by a path that
            // does not go through a click handler.
            get { return m_selectedOption; } 
        }

        /// <summary>
        /// Worked case: flags holding only enInstallValidationComplete enable the installation and
        /// hardware configuration buttons, leave string validation disabled, and turn only the
        /// installation check to OK. Flags holding enHardwareConfigurationComplete also unlock
        /// string validation and its OK icon for hardware configuration.
        /// </summary>
        public void Initialize(CHardwareStartupMgr.Enum_ProgressState progressStateFlags)
        {
            //enable/disable each option using the progress state...
            this.cmdInstallationValidation.Enabled =  false;
            this.cmdHardwareConfiguration.Enabled =  false;
            this.cmdStringValidation.Enabled =  false;
            // Every gated step and its labels start disabled, so each call builds the state only
            // from the flags passed in, not from what an earlier call left behind.
            this.lbl_1_1.Enabled = this.lbl_1_2.Enabled =
            this.lbl_2_1.Enabled = this.lbl_2_2.Enabled =
            this.lbl_3_1.Enabled = this.lbl_3_2.Enabled = false;

            
            // Installation validation can be chosen in the default state, while it is in progress,
            // or after it is complete, so the user can always start or repeat it.
            if ((progressStateFlags & CHardwareStartupMgr.Enum_ProgressState.enInstallValidationComplete) == CHardwareStartupMgr.Enum_ProgressState.enInstallValidationComplete ||
                (progressStateFlags & CHardwareStartupMgr.Enum_ProgressState.enInstallValidationNotStarted) == CHardwareStartupMgr.Enum_ProgressState.enInstallValidationNotStarted ||
                (progressStateFlags & CHardwareStartupMgr.Enum_ProgressState.enInstallValidationInProgress) == CHardwareStartupMgr.Enum_ProgressState.enInstallValidationInProgress)
            {
                // This swaps to the true-variant image so the enabled look matches the button
                // state.
                this.cmdInstallationValidation.Enabled = true;
                this.cmdInstallationValidation.BackgroundImage = CustomTheme.GetHWStartup_InstallValidation_Image(true);
                this.lbl_1_1.Enabled = this.lbl_1_2.Enabled = true;

            }
            
            // Hardware configuration unlocks only after installation validation is complete.
            if ((progressStateFlags & CHardwareStartupMgr.Enum_ProgressState.enInstallValidationComplete) == CHardwareStartupMgr.Enum_ProgressState.enInstallValidationComplete)
            {
                //hardware configuration
                this.cmdHardwareConfiguration.Enabled = true;
                // The labels follow the button, so a locked step shows its title and description
                // disabled as well.
                this.cmdHardwareConfiguration.BackgroundImage = CustomTheme.GetHWStartup_HardwareConfig_Image(true);
                this.lbl_2_1.Enabled = this.lbl_2_2.Enabled = true;
            }

            // String validation unlocks only after hardware configuration is complete. It does not
            // check the installation flag itself.
            if ((progressStateFlags & CHardwareStartupMgr.Enum_ProgressState.enHardwareConfigurationComplete) == CHardwareStartupMgr.Enum_ProgressState.enHardwareConfigurationComplete)
            {
                //string validation
                this.cmdStringValidation.Enabled = true;
                this.cmdStringValidation.BackgroundImage = CustomTheme.GetHWStartup_StringValidation_Image(true);
                this.lbl_3_1.Enabled = this.lbl_3_2.Enabled = true;
            }

            // Check icons start as error images in the constructor. Each one turns to OK only when
            // its own complete flag is set, whether or not its button is enabled.
            if ((progressStateFlags & CHardwareStartupMgr.Enum_ProgressState.enInstallValidationComplete) == CHardwareStartupMgr.Enum_ProgressState.enInstallValidationComplete)
            {
                this.picInstallValidationCheck.BackgroundImage = CustomTheme.GetOKImage();
            }

            if ((progressStateFlags & CHardwareStartupMgr.Enum_ProgressState.enHardwareConfigurationComplete) == CHardwareStartupMgr.Enum_ProgressState.enHardwareConfigurationComplete)
            {
                this.picHardwareConfigCheck.BackgroundImage = CustomTheme.GetOKImage();
            }

            if ((progressStateFlags & CHardwareStartupMgr.Enum_ProgressState.enStringValidationComplete) == CHardwareStartupMgr.Enum_ProgressState.enStringValidationComplete)
            {
                this.picStringValidationCheck.BackgroundImage = CustomTheme.GetOKImage();
            }

            
        }

        /// <summary>
        /// The form has no border or title bar, so a mouse-down on the panel or title is passed on
        /// to move the window. The pressed button is passed along with the handle.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // The move is handed to the native helper with the form's window handle and the
            // pressed mouse button.
            WinGDI32Class.MoveBorderlessDialog(this.Handle, e.Button);
        }
        /// <summary>
        /// This is wired to lblTitle's MouseDown. The title covers much of the panel's top strip,
        /// so dragging there also moves the window.
        /// </summary>
        private void labelWelcome_MouseDown(object sender, MouseEventArgs e)
        {
            WinGDI32Class.MoveBorderlessDialog(this.Handle, e.Button);
        }

        /// <summary>
        /// The selection is stored before Close so UserSelection is already set when the caller
        /// regains control.
        /// </summary>
        private void cmdInstallationValidation_Click(object sender, EventArgs e)
        {
            m_selectedOption = Enum_UserSelection.enInstallValidation;
            this.Close();
        }

        /// <summary>
        /// This is reachable only when Initialize saw enInstallValidationComplete, because
        /// otherwise the button is disabled.
        /// </summary>
        private void cmdHardwareConfiguration_Click(object sender, EventArgs e)
        {
            m_selectedOption = Enum_UserSelection.enHardwareConfiguration;
            this.Close();
        }

        /// <summary>
        /// This button sits in the row titled Hardware Validation and is reachable only when
        /// enHardwareConfigurationComplete was set.
        /// </summary>
        private void cmdStringValidation_Click(object sender, EventArgs e)
        {
            m_selectedOption = Enum_UserSelection.enStringValidation;
            this.Close();
        }

        /// <summary>
        /// Initialize never changes this button's Enabled state, so the choice is offered whatever
        /// progress flags were passed.
        /// </summary>
        private void cmdOperationalParameters_Click(object sender, EventArgs e)
        {
            m_selectedOption = Enum_UserSelection.enOperationalParameters;
            this.Close();
        }

        /// <summary>
        /// The exit icon records enCloseDialog, so the caller can tell an explicit cancel apart
        /// from enNone.
        /// </summary>
        private void ExitIconPictureBox_Click(object sender, EventArgs e)
        {
            m_selectedOption = Enum_UserSelection.enCloseDialog;
            this.Close();
        }

        /// <summary>
        /// This leaves UserSelection unchanged and does not close the dialog.
        /// </summary>
        private void helpIconPictureBox_Click(object sender, EventArgs e)
        {
            // This opens the same file and topic as F1 on the panel, through its own path built
            // from the startup folder.
            Help.ShowHelp(this, Application.StartupPath + @"\BatteryExplorer.chm", HelpNavigator.Topic, "BEH_USING_SYS_STARTUP_WIZ.htm");
        }
    }
}
