/*
 * A setup form for the cell voltage detail report. At run time the constructor has the base class
 * fill the report tables and fill the date checklist from the string's history records. The
 * preview button builds the detail table and opens a ReportForm. If no data set is selected, it
 * shows a message box instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BDSUReportGenerator.Properties;
using CustomUIControls1;

namespace BDSUReportGenerator
{
	public class DetailCellVoltageSetup : DetailBaseSetup
	{
		private IContainer components = null;

		private HelpProvider helpProvider1;

		public DetailCellVoltageSetup(int BattID, int StrID)
		{
			this.InitializeComponent();
			// Data loading runs only at run time, so the designer can open the form without
			// querying data.
			if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
			{
				base.StringID = StrID;
				base.BatteryID = BattID;
				base.FillReportTables(this.BatteryID, base.StringID);
				// Ordering by RecordTime puts the string's history records into the checklist in
				// time order.
				string detailCheckListSQLString = "SELECT StringHistoryRecords.*  FROM StringHistoryRecords Where StringID = " + base.StringID.ToString() + " order by RecordTime ";
				base.FillDateDetailCheckList(detailCheckListSQLString);
				base.SetFormTitle("Cell Voltage Detail Setup");
				base.SetMouseHandler(new MouseEventHandler(this.DetailCellVoltageSetup_MouseDown));
				base.TopMost = false;
				this.helpProvider1 = new HelpProvider();
				this.helpProvider1.HelpNamespace = Path.Combine(Application.StartupPath, "BatteryExplorer.chm");
				this.helpProvider1.SetHelpKeyword(this, "BEH_REP_VOLT_DETAIL_SETUP.htm");
				this.helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
			}
		}

		public override void buttonPreview_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// A result of zero or less sends control to the message box that asks the user to pick
			// data sets.
			if (this.BuildDetailTable(ReportForm.Report_Type.CellVoltageDetail) > 0)
			{
				try
				{
					ReportData.SetReportHeader("Cell Voltage Detail Report");
					ReportForm reportForm = new ReportForm(base.StringID, this.BatteryID, ReportForm.Report_Type.CellVoltageDetail);
					reportForm.StartPosition = FormStartPosition.CenterScreen;
					reportForm.Text = "Battery Explorer Cell Voltage Detail";
					reportForm.ShowIcon = false;
					// The setup form gives up TopMost so the new report shows above it, and it
					// then minimizes itself.
					base.TopMost = false;
					reportForm.TopMost = true;
					reportForm.Show();
					reportForm.WindowState = FormWindowState.Normal;
					base.WindowState = FormWindowState.Minimized;
				}
				catch (Exception ss)
				{
					Console.WriteLine(ss.Message);
				}
			}
			else
			{
				Form_ThemeMessageBox form_ThemeMessageBox = new Form_ThemeMessageBox();
				form_ThemeMessageBox.StartPosition = FormStartPosition.CenterParent;
				form_ThemeMessageBox.BoxType = Form_ThemeMessageBox.MsgBoxType.OK;
				form_ThemeMessageBox.ICON = Form_ThemeMessageBox.IconEnum.ICON_EXCLAMATION;
				form_ThemeMessageBox.StatusText = "Select data set(s) to generate report.";
				form_ThemeMessageBox.ShowDialog();
			}
			this.Cursor = Cursors.Default;
			this.Invalidate(true);
		}
		private void DetailCellVoltageSetup_MouseDown(object sender, MouseEventArgs e)
		{
			// Passes the mouse button on so a press anywhere on the form can drag the dialog.
			WinGDI32.WinGDI32Class.MoveBorderlessDialog(Handle, e.Button);
		}

		private void MaxThreshold_ValueChanged(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			((ISupportInitialize)this.MaxThreshold).BeginInit();
			((ISupportInitialize)this.MinThreshold).BeginInit();
			((ISupportInitialize)this.MaxScaling).BeginInit();
			((ISupportInitialize)this.MinScaling).BeginInit();
			base.SuspendLayout();
			NumericUpDown maxThresholdControl = this.MaxThreshold;
			int[] array = new int[4];
			array[0] = 99999;
			maxThresholdControl.Maximum = new decimal(array);
			this.MaxThreshold.Size = new Size(68, 19);
			this.MaxThreshold.ValueChanged += new EventHandler(this.MaxThreshold_ValueChanged);
			NumericUpDown minThresholdControl = this.MinThreshold;
			array = new int[4];
			array[0] = 99999;
			minThresholdControl.Maximum = new decimal(array);
			this.MinThreshold.Size = new Size(68, 19);
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			base.ClientSize = new Size(554, 366);
			base.Name = "DetailCellVoltageSetup";
			this.Text = "Cell Voltage Detail Setup";
			base.TransparencyKey = Color.Empty;
			base.MouseDown += new MouseEventHandler(this.DetailCellVoltageSetup_MouseDown);
			((ISupportInitialize)this.MaxThreshold).EndInit();
			((ISupportInitialize)this.MinThreshold).EndInit();
			((ISupportInitialize)this.MaxScaling).EndInit();
			((ISupportInitialize)this.MinScaling).EndInit();
			base.ResumeLayout(false);
		}
	}
}
