using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomUIControls1;
using JetOleDb;

namespace BDSUReportGenerator
{
	/// <summary>
	/// The borderless setup dialog of a string-parameter trend report (overall voltage, currents,
	/// ambient temperatures), and the frame that the cell trend and detail setups build on: a
	/// title, a close mark, the "View Report" button, and the override settings for the thresholds
	/// and for the graph's scale. The derived form sets StringID and BatteryID and overrides
	/// buttonPreview_Click, which fills the report tables and opens the ReportForm.
	/// </summary>
	public class TrendOptionalParmsBaseSetup : Form
	{
		public int StringID;
		public int BatteryID;
		protected ReportsData ReportData;

		protected Panel panel1;
		protected Label labelFormTitle;
		private Label labelClose;
		private PictureBox btnPreview;
		private ThemeButton PreviewButtonTheme;
		protected Label labelCheckList;
		protected CheckedListBox CheckList;
		private GroupBox GBThresholds;
		protected CheckBox CBOverRideThresholds;
		protected NumericUpDown MinThreshold;
		protected NumericUpDown MaxThreshold;
		private GroupBox GBScaling;
		protected CheckBox CBOverRideGraphScaling;
		protected NumericUpDown MinScaling;
		protected NumericUpDown MaxScaling;

		public TrendOptionalParmsBaseSetup()
		{
			InitializeComponent();
			if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
			{
				ReportData = new ReportsData();
				PreviewButtonTheme = new ThemeButton(btnPreview, "View Report");
				PreviewButtonTheme.TextAlignment = ThemeButton.ButtonTextAlignment.Centered;
			}
		}

		/// <summary>Empties the report tables and writes the customer, location, battery and string
		/// rows of the report.</summary>
		public void FillReportTables(int BatteryID, int StringID)
		{
			ReportData.FillReportTables(BatteryID, StringID);
		}

		public void SetFormTitle(string title)
		{
			labelFormTitle.Text = title;
			this.Text = title;
		}

		/// <summary>Hands presses on the dialog's face to the derived form (to drag the borderless
		/// dialog).</summary>
		public void SetMouseHandler(MouseEventHandler handler)
		{
			panel1.MouseDown += handler;
		}

		public virtual void buttonPreview_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Writes the string's parameter thresholds (the user's, when overridden) and the one trend
		/// row that the report reads; returns the number of rows, 1.
		/// </summary>
		public int BuildTrendTable(ReportForm.Report_Type ReportType)
		{
			ReportData.DeleteOptionalParmsThresholdsTable();
			ReportData.FillOptionalParmsThresholdTable(BatteryID, StringID, CBOverRideThresholds.Checked,
				(float)MinThreshold.Value, (float)MaxThreshold.Value);
			ReportData.DeleteStringDetailDates();
			return AddDetailDates(ReportType, new DateTime[] { DateTime.Now }, new int[] { 0 });
		}

		/// <summary>
		/// Writes one Reports_CVStringDetailDates row per date and cell number, with the override
		/// settings of this dialog, and returns the number of rows. StringDates reads the flags as
		/// OverRideThresholds 1, GlobalLow/HighThreshold 0 (draw the threshold line) and
		/// OverRideGraphScaling -1 (true).
		/// </summary>
		protected int AddDetailDates(ReportForm.Report_Type ReportType, DateTime[] dates, int[] cells)
		{
			OleDbConnection connection = ReportData.GetReportConnection();
			connection.Open();
			try
			{
				OleDbCommand insert = new OleDbCommand("INSERT INTO Reports_CVStringDetailDates ( String_ID, DetailDate, ReportType, TrendCellNumber, " +
					"OverRideThresholds, GlobalLowThreshold, GlobalHighThreshold, OverRideGraphScaling, MaxGraphScaling, MinGraphScaling ) " +
					"VALUES ( ?, ?, ?, ?, ?, ?, ?, ?, ?, ? )", connection);
				for (int i = 0; i < dates.Length; i++)
				{
					insert.Parameters.Clear();
					insert.Parameters.AddWithValue("@String_ID", StringID);
					insert.Parameters.AddWithValue("@DetailDate", dates[i]);
					insert.Parameters.AddWithValue("@ReportType", (int)ReportType);
					insert.Parameters.AddWithValue("@TrendCellNumber", cells[i]);
					insert.Parameters.AddWithValue("@OverRideThresholds", CBOverRideThresholds.Checked ? 1 : 0);
					insert.Parameters.AddWithValue("@GlobalLowThreshold", 0);
					insert.Parameters.AddWithValue("@GlobalHighThreshold", 0);
					insert.Parameters.AddWithValue("@OverRideGraphScaling", CBOverRideGraphScaling.Checked ? -1 : 0);
					insert.Parameters.AddWithValue("@MaxGraphScaling", (double)MaxScaling.Value);
					insert.Parameters.AddWithValue("@MinGraphScaling", (double)MinScaling.Value);
					insert.ExecuteNonQuery();
				}
			}
			finally
			{
				connection.Close();
			}
			return dates.Length;
		}

		private void labelClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.panel1 = new Panel();
			this.labelFormTitle = new Label();
			this.labelClose = new Label();
			this.btnPreview = new PictureBox();
			this.labelCheckList = new Label();
			this.CheckList = new CheckedListBox();
			this.GBThresholds = new GroupBox();
			this.CBOverRideThresholds = new CheckBox();
			this.MinThreshold = new NumericUpDown();
			this.MaxThreshold = new NumericUpDown();
			this.GBScaling = new GroupBox();
			this.CBOverRideGraphScaling = new CheckBox();
			this.MinScaling = new NumericUpDown();
			this.MaxScaling = new NumericUpDown();
			this.SuspendLayout();

			this.labelFormTitle.AutoSize = true;
			this.labelFormTitle.Font = new Font("Microsoft Sans Serif", 14.25F);
			this.labelFormTitle.Location = new Point(20, 9);
			this.labelClose.AutoSize = true;
			this.labelClose.Location = new Point(530, 9);
			this.labelClose.Text = "X";
			this.labelClose.Click += new EventHandler(this.labelClose_Click);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Location = new Point(454, 43);
			this.btnPreview.Size = new Size(80, 26);
			this.btnPreview.Click += new EventHandler(this.buttonPreview_Click);

			this.labelCheckList.AutoSize = true;
			this.labelCheckList.Location = new Point(20, 50);
			this.labelCheckList.Visible = false;
			this.CheckList.Name = "CheckList";
			this.CheckList.CheckOnClick = true;
			this.CheckList.Location = new Point(20, 70);
			this.CheckList.Size = new Size(240, 280);
			this.CheckList.Visible = false;

			this.GBThresholds.Text = "Thresholds";
			this.GBThresholds.ForeColor = Color.White;
			this.GBThresholds.Location = new Point(280, 80);
			this.GBThresholds.Size = new Size(254, 110);
			this.CBOverRideThresholds.Text = "Override thresholds";
			this.CBOverRideThresholds.Location = new Point(10, 20);
			this.CBOverRideThresholds.Size = new Size(230, 20);
			AddLimits(this.GBThresholds, this.CBOverRideThresholds, this.MinThreshold, this.MaxThreshold);

			this.GBScaling.Text = "Graph Scaling";
			this.GBScaling.ForeColor = Color.White;
			this.GBScaling.Location = new Point(280, 200);
			this.GBScaling.Size = new Size(254, 110);
			this.CBOverRideGraphScaling.Text = "Override graph scaling";
			this.CBOverRideGraphScaling.Location = new Point(10, 20);
			this.CBOverRideGraphScaling.Size = new Size(230, 20);
			AddLimits(this.GBScaling, this.CBOverRideGraphScaling, this.MinScaling, this.MaxScaling);

			this.panel1.BackColor = Color.Transparent;
			this.panel1.ForeColor = Color.White;
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Controls.AddRange(new Control[] { this.labelFormTitle, this.labelClose, this.btnPreview,
				this.labelCheckList, this.CheckList, this.GBThresholds, this.GBScaling });

			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Black;
			this.ClientSize = new Size(554, 366);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}

		private static void AddLimits(GroupBox box, CheckBox check, NumericUpDown min, NumericUpDown max)
		{
			Label minLabel = new Label();
			minLabel.Text = "Minimum";
			minLabel.Location = new Point(10, 50);
			minLabel.Size = new Size(80, 20);
			min.Location = new Point(92, 48);
			Label maxLabel = new Label();
			maxLabel.Text = "Maximum";
			maxLabel.Location = new Point(10, 78);
			maxLabel.Size = new Size(80, 20);
			max.Location = new Point(92, 76);
			foreach (NumericUpDown limit in new[] { min, max })
			{
				limit.DecimalPlaces = 2;
				limit.Maximum = 99999;
				limit.Size = new Size(74, 19);
			}
			box.Controls.AddRange(new Control[] { check, minLabel, min, maxLabel, max });
		}
	}
}
