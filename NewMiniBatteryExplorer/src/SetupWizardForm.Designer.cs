using System;
using System.Drawing;
using System.Windows.Forms;
using BLayer.VOW;
using DataLayer;
using SystemController;



namespace NewMiniBatteryExplorer
{
    public class SetupWizardForm : System.Windows.Forms.Form
    {
        private NewMiniBatteryExplorer.Controls.SetupWizard_Controls.SetupWizard_Panel setupWizard_Panel1;
        private System.ComponentModel.IContainer components = null;

        public SetupWizardForm()
        {

            InitializeComponent();
            ResizeContents();

            BLayer.VOW.IVOWMgr vow = SystemController.SystemControllerClass.Instance.VOW;

            setupWizard_Panel1.Initialize(vow);
        }

        public bool Initialize(String str_configFileName, NewMiniBatteryExplorer.Controls.SetupWizard_Controls.SetupWizard_Panel.Enum_ActionMode action, NewMiniBatteryExplorer.Controls.SetupWizard_Controls.SetupWizard_Panel.Enum_SaveMode saveMode)
        {

            Boolean bSuccess = setupWizard_Panel1.Initialize(str_configFileName, action, saveMode);
            return bSuccess;
        }


        void OnSize(object sender, System.EventArgs e)
        {
            ResizeContents();
            this.Invalidate(true);
        }

        void ResizeContents()
        {
            setupWizard_Panel1.Width = this.Width;
            setupWizard_Panel1.Height = this.Height;

        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            Init();
        }
        void Init()
        {


        }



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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewMiniBatteryExplorer.SetupWizardForm));
            this.setupWizard_Panel1 = new NewMiniBatteryExplorer.Controls.SetupWizard_Controls.SetupWizard_Panel();
            this.SuspendLayout();
            // 
            // setupWizard_Panel1
            // 
            this.setupWizard_Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setupWizard_Panel1.Location = new System.Drawing.Point(0, 0);
            this.setupWizard_Panel1.MinimumSize = new System.Drawing.Size(500, 400);
            this.setupWizard_Panel1.Name = "setupWizard_Panel1";
            this.setupWizard_Panel1.Size = new System.Drawing.Size(822, 601);
            this.setupWizard_Panel1.TabIndex = 0;
            // 
            // SetupWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(822, 601);
            this.Controls.Add(this.setupWizard_Panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 500);
            this.Name = "SetupWizardForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Battery Setup Wizard";
            this.Resize += new System.EventHandler(this.OnSize);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
