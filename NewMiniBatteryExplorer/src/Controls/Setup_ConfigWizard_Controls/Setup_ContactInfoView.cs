using System;
using System.Drawing;
using System.Windows.Forms;

using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.Controls.Setup_ConfigWizard_Controls
{
	/// <summary>
	/// The name, address and contact fields that the customer and the location pages share.
	/// Like Setup_StringView, a getter reads the live control and a setter only stores the value,
	/// which the control shows after the next UpdateView.
	/// </summary>
	public class Setup_ContactInfoView : UserControl
	{
		protected const int FLD_NAME = 0;
		private const int FLD_ADDRESS = 1, FLD_CITY = 2, FLD_STATE = 3, FLD_ZIP = 4, FLD_CONTACT = 5,
			FLD_PHONE = 6, FLD_PHONEEXT = 7, FLD_CELL = 8, FLD_FAX = 9, FLD_EMAIL = 10;

		private static readonly string[] FieldCaptions = { "", "Address", "City", "State", "Zip", "Contact Person",
			"Phone", "Phone Ext", "Cell Phone", "Fax", "E-Mail" };

		protected GroupBox grpContact;
		protected TextBox[] m_textBoxes;
		private string[] m_values;
		private bool mb_isDirty;
		private EventHandler DataChanged;

		protected Setup_ContactInfoView(string str_title, string str_nameCaption)
		{
			m_textBoxes = new TextBox[FieldCaptions.Length];
			m_values = new string[FieldCaptions.Length];

			this.grpContact = new GroupBox();
			this.SuspendLayout();
			this.grpContact.SuspendLayout();
			for (int i = 0; i < FieldCaptions.Length; i++)
			{
				Label label = new Label();
				label.AutoSize = true;
				label.ForeColor = Color.White;
				label.Location = new Point(16, 31 + i * 27);
				// Required fields begin with '*', as the wizard's status line tells the user.
				label.Text = (i == FLD_NAME) ? "* " + str_nameCaption : FieldCaptions[i];

				m_textBoxes[i] = new TextBox();
				m_textBoxes[i].Location = new Point(140, 28 + i * 27);
				m_textBoxes[i].Size = new Size(230, 20);
				m_textBoxes[i].TabIndex = i;
				m_values[i] = string.Empty;

				this.grpContact.Controls.Add(label);
				this.grpContact.Controls.Add(m_textBoxes[i]);
			}
			this.grpContact.ForeColor = Color.White;
			this.grpContact.Location = new Point(13, 15);
			this.grpContact.Size = new Size(386, 28 + FieldCaptions.Length * 27 + 10);
			this.grpContact.Text = str_title;
			this.grpContact.TabStop = false;

			this.BackColor = Color.FromArgb(77, 77, 77);
			this.Controls.Add(this.grpContact);
			this.Size = new Size(413, 400);
			this.grpContact.ResumeLayout(false);
			this.ResumeLayout(false);

			EnableEvents(true);
		}

		public event EventHandler DataChangedEvent
		{
			add { DataChanged += value; }
			remove { DataChanged -= value; }
		}

		protected void OnTextChanged(object sender, EventArgs e)
		{
			// Notify listeners that data within the view has changed
			mb_isDirty = true;
			if (DataChanged != null)
			{
				DataChanged(this, EventArgs.Empty);
			}
		}

		public bool IsDirty
		{
			get { return mb_isDirty; }
		}

		public void UpdateView()
		{
			EnableEvents(false);
			for (int i = 0; i < m_textBoxes.Length; i++)
			{
				m_textBoxes[i].Text = m_values[i] ?? string.Empty;
			}
			EnableEvents(true);
			mb_isDirty = false;
		}

		public void UpdateData()
		{
			for (int i = 0; i < m_textBoxes.Length; i++)
			{
				m_values[i] = m_textBoxes[i].Text;
			}
			mb_isDirty = false;
		}

		public ViewValidationResult ValidateUserInput()
		{
			ViewValidationResult returnCode = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
			if (m_textBoxes[FLD_NAME].Text.Trim().Length < 1)
			{
				returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
				returnCode.FieldName = "Name";
				returnCode.Reason = "Provide a name";
			}
			return returnCode;
		}

		public void EnableEvents(bool b_enabled)
		{
			foreach (TextBox txt in m_textBoxes)
			{
				txt.TextChanged -= new EventHandler(this.OnTextChanged);
				if (b_enabled)
				{
					txt.TextChanged += new EventHandler(this.OnTextChanged);
				}
			}
		}

		/// <summary>
		/// Field lengths in the order of the fields, name first; they replace the MaxLength defaults.
		/// </summary>
		protected void SetMaxLengths(params int[] lengths)
		{
			for (int i = 0; i < lengths.Length; i++)
			{
				m_textBoxes[i].MaxLength = lengths[i];
			}
		}

		protected string GetField(int i) { return m_textBoxes[i].Text; }
		protected void SetField(int i, string value) { m_values[i] = value; }

		public string Address { get { return GetField(FLD_ADDRESS); } set { SetField(FLD_ADDRESS, value); } }
		public string City { get { return GetField(FLD_CITY); } set { SetField(FLD_CITY, value); } }
		public string State { get { return GetField(FLD_STATE); } set { SetField(FLD_STATE, value); } }
		public string Zip { get { return GetField(FLD_ZIP); } set { SetField(FLD_ZIP, value); } }
		public string ContactPerson { get { return GetField(FLD_CONTACT); } set { SetField(FLD_CONTACT, value); } }
		public string Phone { get { return GetField(FLD_PHONE); } set { SetField(FLD_PHONE, value); } }
		public string PhoneExt { get { return GetField(FLD_PHONEEXT); } set { SetField(FLD_PHONEEXT, value); } }
		public string Cell { get { return GetField(FLD_CELL); } set { SetField(FLD_CELL, value); } }
		public string Fax { get { return GetField(FLD_FAX); } set { SetField(FLD_FAX, value); } }
		public string EMail { get { return GetField(FLD_EMAIL); } set { SetField(FLD_EMAIL, value); } }
	}
}
