using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NewMiniBatteryExplorer.Controls.Views;
using SystemController;

namespace NewMiniBatteryExplorer.Controls.SetupWizard_Controls
{
	/// <summary>
	/// The string names page of the setup wizard: one name box per string of the battery. The
	/// wizard fills Names and calls UpdateView; an edit goes into Names at once, because the wizard
	/// leaves this page without saving it.
	/// </summary>
	public class Setup_StringNames : UserControl, IStringNamesView
	{
		private GroupBox grpStringNames;
		private Label lblTitle;
		private List<TextBox> m_nameBoxes;
		private List<string> m_names;
		private bool mb_isDirty;

		public event EventHandler DataChangedEvent;

		public Setup_StringNames()
		{
			this.grpStringNames = new GroupBox();
			this.lblTitle = new Label();
			this.SuspendLayout();

			this.lblTitle.AutoSize = true;
			this.lblTitle.Location = new Point(16, 28);
			this.lblTitle.Name = "lblTitle";
			this.grpStringNames.Controls.Add(this.lblTitle);
			this.grpStringNames.ForeColor = Color.White;
			this.grpStringNames.Location = new Point(13, 15);
			this.grpStringNames.Size = new Size(386, 60 + BLayer.Misc.Constants.MaxStringsPerBattery * 27);
			this.grpStringNames.Text = "Battery String Names";

			this.BackColor = Color.FromArgb(77, 77, 77);
			this.Controls.Add(this.grpStringNames);
			this.Name = "Setup_StringNames";
			this.Size = new Size(413, 400);
			this.ResumeLayout(false);

			m_nameBoxes = new List<TextBox>();
			m_names = new List<string>();
		}

		private void OnNameChanged(object sender, EventArgs e)
		{
			TextBox txt = (TextBox)sender;
			m_names[m_nameBoxes.IndexOf(txt)] = txt.Text;
			mb_isDirty = true;
			if (DataChangedEvent != null)
			{
				DataChangedEvent(this, EventArgs.Empty);
			}
		}

		public bool IsDirty
		{
			get { return mb_isDirty; }
		}

		/// <summary>
		/// Rebuilds one labelled name box for each entry of Names.
		/// </summary>
		public void UpdateView()
		{
			EnableEvents(false);
			// Disposing a box or label also takes it out of the group.
			for (int i = grpStringNames.Controls.Count - 1; i >= 0; i--)
			{
				if (grpStringNames.Controls[i] != lblTitle)
				{
					grpStringNames.Controls[i].Dispose();
				}
			}
			m_nameBoxes.Clear();

			for (int i = 0; i < m_names.Count; i++)
			{
				Label label = new Label();
				label.AutoSize = true;
				label.Location = new Point(16, 61 + i * 27);
				label.Text = string.Format("* String #{0} Name", i + 1);

				TextBox txt = new TextBox();
				txt.Location = new Point(150, 58 + i * 27);
				txt.Size = new Size(220, 20);
				txt.TabIndex = i;
				txt.Text = m_names[i];
				if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
				{
					txt.MaxLength = SystemControllerClass.Instance.GuiStrLength_StringNames;
				}
				grpStringNames.Controls.Add(label);
				grpStringNames.Controls.Add(txt);
				m_nameBoxes.Add(txt);
			}
			EnableEvents(true);
			mb_isDirty = false;
		}

		public void UpdateData()
		{
			for (int i = 0; i < m_nameBoxes.Count; i++)
			{
				m_names[i] = m_nameBoxes[i].Text;
			}
			mb_isDirty = false;
		}

		public ViewValidationResult ValidateUserInput()
		{
			ViewValidationResult returnCode = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
			for (int i = 0; i < m_nameBoxes.Count; i++)
			{
				if (m_nameBoxes[i].Text.Trim().Length < 1)
				{
					returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
					returnCode.FieldName = "StringName";
					returnCode.Reason = string.Format("Provide a name for String #{0}", i + 1);
					break;
				}
			}
			return returnCode;
		}

		public void EnableEvents(bool b_enabled)
		{
			foreach (TextBox txt in m_nameBoxes)
			{
				txt.TextChanged -= new EventHandler(OnNameChanged);
				if (b_enabled)
				{
					txt.TextChanged += new EventHandler(OnNameChanged);
				}
			}
		}

		public string Title
		{
			get { return lblTitle.Text; }
			set { lblTitle.Text = value; }
		}

		public List<string> Names
		{
			get { return m_names; }
			set { m_names = value; }
		}
	}
}
