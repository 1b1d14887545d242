using System;
using System.Drawing;
using System.Windows.Forms;

namespace NewMiniBatteryExplorer
{
    /// <summary>
    /// Service login. It closes with OK when the user name and password match the service
    /// account in the program's settings, with No when they do not, and with Cancel. Without a
    /// service account in the settings no login is accepted.
    /// </summary>
    public class Form_LogIn : Form
    {
        private Label lblUserName;
        private Label lblPassword;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        public Form_LogIn()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string userName = Properties.Settings.Default.ServiceUserName;
            string password = Properties.Settings.Default.ServicePassword;
            bool valid = !string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password)
                && txtUserName.Text == userName && txtPassword.Text == password;
            this.DialogResult = valid ? DialogResult.OK : DialogResult.No;
        }

        private void InitializeComponent()
        {
            this.lblUserName = new Label();
            this.lblPassword = new Label();
            this.txtUserName = new TextBox();
            this.txtPassword = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblUserName.Location = new Point(12, 15);
            this.lblUserName.Size = new Size(80, 20);
            this.lblUserName.Text = "User name:";
            this.lblPassword.Location = new Point(12, 45);
            this.lblPassword.Size = new Size(80, 20);
            this.lblPassword.Text = "Password:";
            this.txtUserName.Location = new Point(95, 12);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new Size(170, 20);
            this.txtPassword.Location = new Point(95, 42);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(170, 20);
            this.txtPassword.UseSystemPasswordChar = true;
            this.btnOK.Location = new Point(109, 75);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(190, 75);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.BackColor = Color.FromArgb(77, 77, 77);
            this.ForeColor = Color.White;
            this.ClientSize = new Size(277, 110);
            this.Controls.AddRange(new Control[] { this.lblUserName, this.lblPassword, this.txtUserName, this.txtPassword, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_LogIn";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Service Login";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
