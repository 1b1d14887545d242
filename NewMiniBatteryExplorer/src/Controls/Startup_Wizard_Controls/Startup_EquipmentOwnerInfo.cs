using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using NewMiniBatteryExplorer.Controls.Views;
using SystemController;

namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
    /// <summary>
    /// The owner info page of the install validation wizard: the equipment owner's company and
    /// contact, and the site's identifier and equipment tag. Fields marked * must be entered.
    /// </summary>
    public class Startup_EquipmentOwnerInfo : UserControl, IStartup_EquipmentOwnerInfoView
    {
        private enum Field
        {
            CompanyName, SiteID, EquipmentTag, Address, City, State, Zip, ContactPerson, PhoneNumber, EmailAddress, Count
        }

        private static readonly string[] s_captions =
        {
            "* Company Name:", "* Site ID:", "Equipment Tag:", "* Address:", "* City:", "* State:", "* Zip:",
            "* Contact Person:", "* Phone Number:", "E-mail Address:"
        };

        private bool m_isDirty;
        private string[] m_values;
        private TextBox[] m_textBoxes;
        private TableLayoutPanel tblPage;

        public Startup_EquipmentOwnerInfo()
        {
            InitializeComponent();
            m_values = new string[(int)Field.Count];
            for (int i = 0; i < m_values.Length; i++)
            {
                m_values[i] = string.Empty;
            }
            m_isDirty = false;
            Load += Startup_EquipmentOwnerInfo_Load;
            EnableEvents(true);
        }

        private void InitializeComponent()
        {
            this.tblPage = new System.Windows.Forms.TableLayoutPanel();
            this.m_textBoxes = new TextBox[(int)Field.Count];
            this.tblPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblPage
            // 
            this.tblPage.ColumnCount = 2;
            this.tblPage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tblPage.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPage.Name = "tblPage";
            this.tblPage.RowCount = (int)Field.Count + 1;
            for (int i = 0; i < (int)Field.Count; i++)
            {
                Label label = new System.Windows.Forms.Label();
                label.Anchor = System.Windows.Forms.AnchorStyles.Left;
                label.AutoSize = true;
                label.Text = s_captions[i];
                this.m_textBoxes[i] = new System.Windows.Forms.TextBox();
                this.m_textBoxes[i].Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                this.m_textBoxes[i].Name = "txt" + ((Field)i).ToString();
                this.m_textBoxes[i].TabIndex = i;
                this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
                this.tblPage.Controls.Add(label, 0, i);
                this.tblPage.Controls.Add(this.m_textBoxes[i], 1, i);
            }
            this.tblPage.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // Startup_EquipmentOwnerInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
            this.Controls.Add(this.tblPage);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "Startup_EquipmentOwnerInfo";
            this.Size = new System.Drawing.Size(450, 290);
            this.tblPage.ResumeLayout(false);
            this.tblPage.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The field lengths come from SystemController, which the forms designer does not have.
        /// </summary>
        private void Startup_EquipmentOwnerInfo_Load(object sender, EventArgs e)
        {
            if (null == GetService(typeof(IDesignerHost)))
            {
                SystemControllerClass sc = SystemControllerClass.Instance;
                m_textBoxes[(int)Field.CompanyName].MaxLength = sc.GuiStrLength_CustomerName;
                m_textBoxes[(int)Field.SiteID].MaxLength = sc.GuiStrLength_EquipmentOwnerInfoSiteID;
                m_textBoxes[(int)Field.EquipmentTag].MaxLength = sc.GuiStrLength_EquipmentOwnerInfoTagNumber;
                m_textBoxes[(int)Field.Address].MaxLength = sc.GuiStrLength_CustomerAddress;
                m_textBoxes[(int)Field.City].MaxLength = sc.GuiStrLength_CustomerCity;
                m_textBoxes[(int)Field.State].MaxLength = sc.GuiStrLength_CustomerState;
                m_textBoxes[(int)Field.Zip].MaxLength = sc.GuiStrLength_CustomerZipcode;
                m_textBoxes[(int)Field.ContactPerson].MaxLength = sc.GuiStrLength_CustomerContactName;
                m_textBoxes[(int)Field.PhoneNumber].MaxLength = sc.GuiStrLength_CustomerPhone;
                m_textBoxes[(int)Field.EmailAddress].MaxLength = sc.GuiStrLength_CustomerEmail;
            }
        }

        #region IStartup_EquipmentOwnerInfoView Members

        public string EquipmentOwnerCompanyName { get { return m_values[(int)Field.CompanyName]; } set { m_values[(int)Field.CompanyName] = value; } }
        public string SiteID { get { return m_values[(int)Field.SiteID]; } set { m_values[(int)Field.SiteID] = value; } }
        public string EquipmentTag { get { return m_values[(int)Field.EquipmentTag]; } set { m_values[(int)Field.EquipmentTag] = value; } }
        public string Address { get { return m_values[(int)Field.Address]; } set { m_values[(int)Field.Address] = value; } }
        public string City { get { return m_values[(int)Field.City]; } set { m_values[(int)Field.City] = value; } }
        public string State { get { return m_values[(int)Field.State]; } set { m_values[(int)Field.State] = value; } }
        public string Zip { get { return m_values[(int)Field.Zip]; } set { m_values[(int)Field.Zip] = value; } }
        public string ContactPerson { get { return m_values[(int)Field.ContactPerson]; } set { m_values[(int)Field.ContactPerson] = value; } }
        public string PhoneNumber { get { return m_values[(int)Field.PhoneNumber]; } set { m_values[(int)Field.PhoneNumber] = value; } }
        public string EmailAddress { get { return m_values[(int)Field.EmailAddress]; } set { m_values[(int)Field.EmailAddress] = value; } }

        #endregion

        #region IView Members

        public event EventHandler DataChangedEvent;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDirty
        {
            get { return m_isDirty; }
        }

        public void UpdateView()
        {
            EnableEvents(false);
            for (int i = 0; i < m_textBoxes.Length; i++)
            {
                m_textBoxes[i].Text = m_values[i] ?? string.Empty;
            }
            m_isDirty = false;
            EnableEvents(true);
        }

        public void UpdateData()
        {
            for (int i = 0; i < m_textBoxes.Length; i++)
            {
                m_values[i] = m_textBoxes[i].Text.Trim();
            }
            m_isDirty = false;
        }

        /// <summary>
        /// Reports the first empty required field, in screen order.
        /// </summary>
        public ViewValidationResult ValidateUserInput()
        {
            for (int i = 0; i < m_textBoxes.Length; i++)
            {
                if (s_captions[i].StartsWith("*") && m_textBoxes[i].Text.Trim().Length < 1)
                {
                    string name = s_captions[i].Trim('*', ' ', ':');
                    return new ViewValidationResult(ViewValidationResult.ResultEnum.enFailed, ((Field)i).ToString(), name + " field is required");
                }
            }
            return new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
        }

        public void EnableEvents(bool b_enabled)
        {
            foreach (TextBox txt in m_textBoxes)
            {
                if (b_enabled)
                    txt.TextChanged += txt_TextChanged;
                else
                    txt.TextChanged -= txt_TextChanged;
            }
        }

        #endregion

        private void txt_TextChanged(object sender, EventArgs e)
        {
            m_isDirty = true;
            if (null != DataChangedEvent)
            {
                DataChangedEvent(this, EventArgs.Empty);
            }
        }
    }
}
