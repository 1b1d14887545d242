using System;
using System.Drawing;
using System.Windows.Forms;

using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.Controls.SetupWizard_Controls
{
	/// <summary>
	/// The optional monitored parameters page of the setup wizard: which current, temperature and
	/// resistance readings the strings take, with the current transducer ratios and the number of
	/// ambient temperature probes. A getter reads the live control; a setter stores the value for
	/// the next UpdateView.
	/// </summary>
	public class Setup_OptionalParameters : UserControl, IOptionalParametersView
	{
		private GroupBox grpOptional;
		private CheckBox chkStringCurrent, chkFloatCurrent, chkRippleCurrent, chkAmbientTemperature,
			chkIndividualCellTemperature, chkIntercellResistance;
		private TextBox txtStringCurrentRatio, txtFloatCurrentRatio, txtRippleCurrentRatio;
		private ComboBox cboAmbientTemperatureCount;

		private bool mb_stringCurrent, mb_floatCurrent, mb_rippleCurrent, mb_ambientTemperature,
			mb_individualCellTemperature, mb_intercellResistance;
		private ushort mn_stringCurrentRatio, mn_floatCurrentRatio, mn_rippleCurrentRatio;
		private int mn_ambientTemperatureCount;
		private bool mb_isDirty;

		public event EventHandler DataChangedEvent;

		public Setup_OptionalParameters()
		{
			this.grpOptional = new GroupBox();
			this.SuspendLayout();

			this.chkStringCurrent = AddCheckBox("String Current", 0);
			this.txtStringCurrentRatio = AddRatioBox(0);
			this.chkFloatCurrent = AddCheckBox("Float Current", 1);
			this.txtFloatCurrentRatio = AddRatioBox(1);
			this.chkRippleCurrent = AddCheckBox("Ripple Current", 2);
			this.txtRippleCurrentRatio = AddRatioBox(2);
			this.chkAmbientTemperature = AddCheckBox("Ambient Temperature", 3);
			this.cboAmbientTemperatureCount = new ComboBox();
			this.cboAmbientTemperatureCount.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboAmbientTemperatureCount.Items.AddRange(new object[] { "1", "2" });
			this.cboAmbientTemperatureCount.Location = new Point(200, 28 + 3 * 30);
			this.cboAmbientTemperatureCount.Size = new Size(50, 21);
			this.grpOptional.Controls.Add(this.cboAmbientTemperatureCount);
			AddLabel("probes", 3);
			this.chkIndividualCellTemperature = AddCheckBox("Individual Cell Temperature", 4);
			this.chkIntercellResistance = AddCheckBox("Intercell Resistance", 5);

			this.grpOptional.ForeColor = Color.White;
			this.grpOptional.Location = new Point(13, 15);
			this.grpOptional.Size = new Size(386, 215);
			this.grpOptional.Text = "Optional Monitored Parameters";

			this.BackColor = Color.FromArgb(77, 77, 77);
			this.Controls.Add(this.grpOptional);
			this.Name = "Setup_OptionalParameters";
			this.Size = new Size(413, 400);
			this.ResumeLayout(false);

			mn_ambientTemperatureCount = 2;
			EnableEvents(true);
		}

		private CheckBox AddCheckBox(string str_text, int row)
		{
			CheckBox chk = new CheckBox();
			chk.AutoSize = true;
			chk.Location = new Point(16, 30 + row * 30);
			chk.Text = str_text;
			this.grpOptional.Controls.Add(chk);
			return chk;
		}

		private TextBox AddRatioBox(int row)
		{
			TextBox txt = new TextBox();
			txt.Location = new Point(200, 28 + row * 30);
			txt.MaxLength = 5;
			txt.Size = new Size(50, 20);
			this.grpOptional.Controls.Add(txt);
			AddLabel("transducer ratio", row);
			return txt;
		}

		private void AddLabel(string str_text, int row)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Location = new Point(256, 31 + row * 30);
			label.Text = str_text;
			this.grpOptional.Controls.Add(label);
		}

		private void OnDataChanged(object sender, EventArgs e)
		{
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

		public void UpdateView()
		{
			EnableEvents(false);
			chkStringCurrent.Checked = mb_stringCurrent;
			chkFloatCurrent.Checked = mb_floatCurrent;
			chkRippleCurrent.Checked = mb_rippleCurrent;
			chkAmbientTemperature.Checked = mb_ambientTemperature;
			chkIndividualCellTemperature.Checked = mb_individualCellTemperature;
			chkIntercellResistance.Checked = mb_intercellResistance;
			txtStringCurrentRatio.Text = mn_stringCurrentRatio.ToString();
			txtFloatCurrentRatio.Text = mn_floatCurrentRatio.ToString();
			txtRippleCurrentRatio.Text = mn_rippleCurrentRatio.ToString();
			cboAmbientTemperatureCount.SelectedIndex = cboAmbientTemperatureCount.Items.IndexOf(mn_ambientTemperatureCount.ToString());
			EnableEvents(true);
			mb_isDirty = false;
		}

		public void UpdateData()
		{
			mb_stringCurrent = StringCurrentSelected;
			mb_floatCurrent = FloatCurrentSelected;
			mb_rippleCurrent = RippleCurrentSelected;
			mb_ambientTemperature = AmbientTemperatureSelected;
			mb_individualCellTemperature = IndividualCellTemperatureSelected;
			mb_intercellResistance = IntercellResistanceSelected;
			mn_stringCurrentRatio = StringCurrentTransRatio;
			mn_floatCurrentRatio = FloatCurrentTransRatio;
			mn_rippleCurrentRatio = RippleCurrentTransRatio;
			mn_ambientTemperatureCount = AmbientTemperatureCount;
			mb_isDirty = false;
		}

		/// <summary>
		/// A ratio is checked only while its reading is selected, and must then be 1 - 65535.
		/// </summary>
		public ViewValidationResult ValidateUserInput()
		{
			ViewValidationResult returnCode = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");
			CheckBox[] checks = { chkStringCurrent, chkFloatCurrent, chkRippleCurrent };
			TextBox[] ratios = { txtStringCurrentRatio, txtFloatCurrentRatio, txtRippleCurrentRatio };
			for (int i = 0; i < ratios.Length; i++)
			{
				ushort n_ratio;
				if (checks[i].Checked && (!ushort.TryParse(ratios[i].Text, out n_ratio) || n_ratio < 1))
				{
					returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
					returnCode.FieldName = checks[i].Text;
					returnCode.Reason = string.Format("{0} transducer ratio must be in the range 1 - 65535", checks[i].Text);
					return returnCode;
				}
			}
			if (chkAmbientTemperature.Checked && cboAmbientTemperatureCount.SelectedIndex < 0)
			{
				returnCode.ResultCode = ViewValidationResult.ResultEnum.enFailed;
				returnCode.FieldName = "AmbientTemperatureCount";
				returnCode.Reason = "Select the number of ambient temperature probes";
			}
			return returnCode;
		}

		public void EnableEvents(bool b_enabled)
		{
			foreach (Control ctrl in grpOptional.Controls)
			{
				CheckBox chk = ctrl as CheckBox;
				if (chk != null)
				{
					chk.CheckedChanged -= new EventHandler(OnDataChanged);
					if (b_enabled) chk.CheckedChanged += new EventHandler(OnDataChanged);
				}
				else if (ctrl is TextBox || ctrl is ComboBox)
				{
					ctrl.TextChanged -= new EventHandler(OnDataChanged);
					if (b_enabled) ctrl.TextChanged += new EventHandler(OnDataChanged);
				}
			}
		}

		public void SetFieldEnabled(Enum_OptionalParametersField field, bool isEnabled)
		{
			Control[] fields = { chkStringCurrent, txtStringCurrentRatio, chkFloatCurrent, txtFloatCurrentRatio,
				chkRippleCurrent, txtRippleCurrentRatio, chkAmbientTemperature, cboAmbientTemperatureCount,
				chkIndividualCellTemperature, chkIntercellResistance };
			fields[(int)field].Enabled = isEnabled;
		}

		private static ushort ParseRatio(TextBox txt)
		{
			ushort n_ratio;
			return ushort.TryParse(txt.Text, out n_ratio) ? n_ratio : (ushort)0;
		}

		public bool StringCurrentSelected { get { return chkStringCurrent.Checked; } set { mb_stringCurrent = value; } }
		public ushort StringCurrentTransRatio { get { return ParseRatio(txtStringCurrentRatio); } set { mn_stringCurrentRatio = value; } }
		public bool FloatCurrentSelected { get { return chkFloatCurrent.Checked; } set { mb_floatCurrent = value; } }
		public ushort FloatCurrentTransRatio { get { return ParseRatio(txtFloatCurrentRatio); } set { mn_floatCurrentRatio = value; } }
		public bool RippleCurrentSelected { get { return chkRippleCurrent.Checked; } set { mb_rippleCurrent = value; } }
		public ushort RippleCurrentTransRatio { get { return ParseRatio(txtRippleCurrentRatio); } set { mn_rippleCurrentRatio = value; } }
		public bool AmbientTemperatureSelected { get { return chkAmbientTemperature.Checked; } set { mb_ambientTemperature = value; } }
		/// <summary>
		/// With no count selected this reads 0.
		/// </summary>
		public int AmbientTemperatureCount { get { return cboAmbientTemperatureCount.SelectedIndex + 1; } set { mn_ambientTemperatureCount = value; } }
		public bool IndividualCellTemperatureSelected { get { return chkIndividualCellTemperature.Checked; } set { mb_individualCellTemperature = value; } }
		public bool IntercellResistanceSelected { get { return chkIntercellResistance.Checked; } set { mb_intercellResistance = value; } }
	}
}
